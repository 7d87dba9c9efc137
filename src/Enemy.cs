using UnityEngine;
using System.Collections;

/// <summary>
/// Walks the waypoints in a loop, slowing within slowDistance of each, then pausing delayTime
/// seconds before heading to the next.
/// </summary>
public class Enemy : MonoBehaviour
{
    public Transform[] waypoints;
    public float speed = 5f;
    public float angularSpeed = 120f;

    public float slowDistance = 1f;
    public float minSpeed = 1f;

    public float delayTime = 4f;

    public bool running = true;

    private int currentWaypoint;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("Player entered an enemy trigger");
            // Stopping here halts patrol; ending a waypoint pause keeps it from setting running back
            // to true.
            running = false;
            StopAllCoroutines();

            // Start the countdown to making the player lose
            StartCoroutine(WaitAtEnd());
        }
    }

    void Update()
    {
        if (running){
            if (waypoints.Length == 0)
            {
                Debug.LogError("No waypoints defined for enemy!");
                // Exit early before this turns into a divide by zero
                return;
            }
            Vector3 targetPos = waypoints[currentWaypoint].position;
            // Flattening the target to the enemy's height keeps it from tilting and makes dist a
            // horizontal distance.
            targetPos.y = transform.position.y;

            // Rotate Enemy Towards Waypoint
            Quaternion targetRot = Quaternion.LookRotation((targetPos - transform.position).normalized);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRot, angularSpeed * Time.deltaTime);

            // Calculate distance to current goal
            float dist = Vector3.Distance(transform.position, targetPos);

            // Inside slowDistance speed scales with distance: with slowDistance 1, minSpeed 1,
            // speed 5, a distance of 0.5 gives 3.
            if (dist < slowDistance)
            {
                // Ratio of how close we are to the target. Value ranges from 0 to 1
                float t = Mathf.Clamp01(dist / slowDistance);

                // Linearly interpolate between the max and min speed
                float currentSpeed = Mathf.Lerp(minSpeed, speed, t);

                transform.position += transform.forward * currentSpeed * Time.deltaTime;
            }
            else
            {
                // At higher speed. Just move at max speed
                transform.position += transform.forward * speed * Time.deltaTime;
            }

            // The pause starts once within 0.1 units; a frame step larger than that can carry the
            // enemy past the waypoint, after which it turns back.
            if (dist < 0.1f)
            {
                // Waits before moving on to the next waypoint
                running = false;
                StartCoroutine(WaitAtWaypoint());

                // Wraps to the first waypoint after the last, so the patrol repeats.
                currentWaypoint = (currentWaypoint + 1) % waypoints.Length;
            }
        }
    }

    IEnumerator WaitAtWaypoint()
    {
        yield return new WaitForSeconds(delayTime);
        running = true;
    }

    // Waits before sending the player to the Game Over screen
    IEnumerator WaitAtEnd()
    {
        yield return new WaitForSeconds(2f);            // Wait 2 seconds
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameOver");
        // The cursor is unlocked so the Game Over scene's buttons can be clicked.
        Cursor.lockState = CursorLockMode.None;
    }
}
