using UnityEngine;

public partial class camera
{
    // Set in the inspector: the object followed, and how far the camera stays from it on each axis.
    public Transform target;
    public float xdiff;
    public float ydiff;
    public float zdiff;
}
