// Stand-in for the on-screen stick package: the host (the start's typed commands, or a test) sets
// the stick's deflection, which GetAxis gives back.
using UnityEngine;

public class CNAbstractController : MonoBehaviour
{
	public float horizontal;
	public float vertical;

	public float GetAxis(string axisName)
	{
		return axisName == "Horizontal" ? horizontal : vertical;
	}
}
