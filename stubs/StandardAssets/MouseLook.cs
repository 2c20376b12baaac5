// Stand-in for Unity's standard-asset MouseLook script: while enabled it turns its object about y by
// the "Mouse X" axis.
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public float sensitivityX = 15;

    public void Update() => transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
}
