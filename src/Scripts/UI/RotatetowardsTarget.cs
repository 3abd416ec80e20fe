/*
 * Turns one object's forward toward another's position by a limited step per call.
 */
using UnityEngine;
[System.Serializable]
public class RotatetowardsTarget : MonoBehaviour
{
    private GameObject target;

    void Start()
    {
    }

    void Update()
    {
    }

    public static void rotateTowardPoint(GameObject target, GameObject objectPos)
    {
        Vector3 direction = target.transform.position - objectPos.transform.position;
        // Limits the turn to 2 radians per second; the 0 keeps the direction's length.
        float speed = 2 * Time.deltaTime;
        Vector3 newDirection = Vector3.RotateTowards(objectPos.transform.forward, direction, speed, 0.0f);
        objectPos.transform.rotation = Quaternion.LookRotation(newDirection);
    }

    public virtual void Main()
    {
    }
}
