using UnityEngine;

public class FireParticle : MonoBehaviour
{
    /// <summary>
    /// x speed is picked between -0.05 and 0.05. y is always 0.2, so every particle drifts upward.
    /// </summary>
    public Vector2 MaxVelocity = new Vector2(0.05f, 0.2f);
    public Vector2 MinVelocity = new Vector2(-0.05f, 0.2f);
    public float LifeSpan = 2f;
    private Vector2 velocity;
    private float TimeAlive;
    // Start is called before the first frame update
    void Start()
    {
        //starting velocity of particle
        velocity = new Vector2(Random.Range(MinVelocity.x, MaxVelocity.x), Random.Range(MinVelocity.y, MaxVelocity.y));
        // Lifespan varies by ±10%, so 2 s becomes 1.8–2.2 s.
        LifeSpan = LifeSpan * Random.Range(0.9f, 1.1f); // time particle is alive
    }

    // Update is called once per frame
    void Update()
    {
        // TimeAlive stays 0, so the particle is destroyed once the counted-down LifeSpan reaches
        // 0.
        LifeSpan -= Time.deltaTime;
        if (TimeAlive >= LifeSpan)
        {
            Destroy(gameObject);
            return;
        }
        transform.Translate(velocity * Time.deltaTime); // moving particles
    }
}
