/*
 * A rising obstacle that cycles its sprites every fifth frame and drifts upward. On touching the
 * Player it calls PlayerHit. It destroys itself on any trigger contact or once it reaches y = 10.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer), typeof(BoxCollider2D))]
public class Obstacle : MonoBehaviour
{
    SpriteRenderer _sr;

    public Sprite[] Sprites;
    int _lastSprite;

    public float ObstacleMoveSpeed = 3f;

    void Start()
    {
        _sr = _sr ?? GetComponent<SpriteRenderer>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<Player>())
        {
            FindObjectOfType<Player>().PlayerHit();
        }
        Destroy(gameObject);
    }

    void Update()
    {
        if (Time.frameCount % 5 == 0)
        {
            if (_lastSprite < Sprites.Length)
            {
                _lastSprite++;
            }
            if (_lastSprite == Sprites.Length)
            {
                _lastSprite = 0;
            }

            _sr.sprite = Sprites[_lastSprite];
        }

        // Lerping toward a point one unit above by deltaTime * speed moves it about speed units
        // per second; at speed 3 and a 0.0167 s frame that is 0.05 units.
        transform.position = Vector2.Lerp(transform.position, new Vector2(transform.position.x, transform.position.y + 1), Time.deltaTime * ObstacleMoveSpeed);

        if (transform.position.y >= 10)
        {
            Destroy(gameObject);
        }
    }
}
