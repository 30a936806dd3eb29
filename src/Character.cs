using UnityEngine;

/// <summary>
/// Moves the Rigidbody2D along direction at speed plus specialSpeed and shows the walk or idle
/// animation layer.
/// </summary>
public abstract class Character : MonoBehaviour
{
    public float speed;

    public float specialSpeed;

    protected Vector2 direction;

    private Rigidbody2D myRigidbody;

    private Animator myAnimator;

    public bool isMoving
    {
        get
        {
            return direction.x != 0 || direction.y != 0;
        }
    }

    protected virtual void Start()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
        myAnimator = GetComponent<Animator>();
    }

    protected virtual void Update()
    {
        if (isMoving)
        {
            ActivateLayer("Walk Layer");
        }
        else
        {
            ActivateLayer("Idle Layer");
        }
    }

    // Runs before Update, so it uses the direction left by the last Update, ice pushes included.
    private void FixedUpdate()
    {
        myRigidbody.velocity = direction.normalized * (speed + specialSpeed);
    }

    public void ActivateLayer(string layerName)
    {
        for (int i = 0; i < myAnimator.layerCount; i++)
        {
            myAnimator.SetLayerWeight(i, 0);
        }
        myAnimator.SetLayerWeight(myAnimator.GetLayerIndex(layerName), 1);
    }
}
