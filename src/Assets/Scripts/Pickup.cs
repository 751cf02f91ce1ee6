/*
 * A rising collectible that animates and moves like Obstacle. On touching the Player it passes its
 * PickupType to PlayerPickup instead of causing damage, giving a coin, a life or a bomb.
 */
using UnityEngine;

public enum PickupType { Coin, Heart, Bomb }

[RequireComponent(typeof(SpriteRenderer), typeof(BoxCollider2D))]
public class Pickup : MonoBehaviour
{

    public PickupType PickupType;
    SpriteRenderer _sr;

    public Sprite[] Sprites;
    int _lastSprite;

    public float PickupMoveSpeed = 3f;

    void Start()
    {
        _sr = _sr ?? GetComponent<SpriteRenderer>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<Player>())
        {
            FindObjectOfType<Player>().PlayerPickup(PickupType);
        }
        Destroy(gameObject);
    }

    void Update()
    {
        if (Time.frameCount % 5 == 0)
        {
            // The index is advanced before it is shown, then wrapped at the array length, so with
            // 4 sprites the sequence is 1, 2, 3, 0, 1.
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

        transform.position = Vector2.Lerp(transform.position, new Vector2(transform.position.x, transform.position.y + 1), Time.deltaTime * PickupMoveSpeed);
        if (transform.position.y >= 10)
        {
            Destroy(gameObject);
        }
    }
}
