/*
 * Makes the camera follow the bird's horizontal position, pausing the follow while combat is
 * running or being prepared.
 */
using UnityEngine;

public class GameplayCamera : MonoBehaviour
{
    private Transform birdTransform;

    void Start()
    {
        Initialize();
    }

    void LateUpdate()
    {
        if(birdTransform != null && GameplayDataHandler.instance.inCombat == false && GameplayDataHandler.instance.preparingToFight == false)
        {
            FollowBird();
        }
    }

    void Initialize()
    {
        birdTransform = GameplayDataHandler.instance.bird.transform;
    }

    void FollowBird()
    {
        // Both vectors share y = -5, so only x changes and the camera's own y is left as it is.
        Vector3 currentMove = new Vector3(transform.position.x, -5, -10);
        Vector3 targetMove = new Vector3(GameplayDataHandler.instance.bird.transform.position.x, -5, -10);
        targetMove.z = transform.position.z;

        // Closes 10.5 × deltaTime of the gap each frame: a 2-unit gap at a 0.02 s frame moves the
        // camera 0.42 units.
        transform.position -= (currentMove - targetMove) * 10.5f * Time.deltaTime;
    }
}
