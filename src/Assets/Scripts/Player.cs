/*
 * Controls the player. It flies in from far below, then moves sideways within bounds, bobs on a
 * sine wave, scores each frame, animates the chosen skin and mirrors lives and bomb to the UI.
 * Pickup and Obstacle call PlayerPickup and PlayerHit, and a hit starts a timed, half-transparent
 * invulnerability. When lives reach zero, Dead records a new high score in GameManager's save once
 * and hands off to PlayerDead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public enum PlayerSkins { Default, TopHat, Dova, Mimic }

[System.Serializable]
public struct PlayerSkin{
    public PlayerSkins skin;
    public Sprite[] sprites;
}

[RequireComponent(typeof(Rigidbody2D), typeof(SpriteRenderer))]
public class Player : MonoBehaviour
{
    Rigidbody2D _rb;
    SpriteRenderer _sr;

    public float MoveSpeed = 10f;
    public float lerpSpeed = 2f;
    public bool canMove;
    public float moveMin = -8f;
    public float moveMax = 8f;

    public float startPosY = 4f;
    public float endPosY = 50f;
    public float sinY = 1f;
    /// <summary>
    /// Angular frequency of the bob; at 5 rad/s one up-and-down cycle takes about 1.26 s.
    /// </summary>
    float omegaY = 5f;

    public int lives = 3;
    public int maxLives = 3;

    public float invulnLength = 3f;

    public long score;
    public Text scoreText;

    public bool hasBomb;

    public PlayerSkins playerSkin = PlayerSkins.Default;
    public Image[] Hearts;
    public Image BombImage;
    public PlayerSkin[] skins;

    int _lastSprite;
    float bobTime;
    float _invulnTimer;
    public bool invulnerable;
    Color origColor;

    bool isDead;

    public void PlayerPickup(PickupType pickupType){
        switch(pickupType){
            case PickupType.Coin:
                // Coins go straight into the shared save and are written to disk when GameManager
                // next saves, which here happens on death.
                FindObjectOfType<GameManager>().Save.Coins++;
                break;
            case PickupType.Heart:
                // Lives are capped at maxLives; hearts picked up at full health are ignored.
                if(lives < maxLives)
                    lives++;
                break;
            case PickupType.Bomb:
                hasBomb = true;
                break;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        _sr = _sr ?? GetComponent<SpriteRenderer>();
        _rb = _rb ?? GetComponent<Rigidbody2D>();
        // Starting at y = -endPosY keeps canMove false until the fly-in below brings the player up
        // to startPosY.
        _rb.position = new Vector2(0, -endPosY);
        origColor = _sr.color;
    }

    // Update is called once per frame
    void Update()
    {
        // Number keys 1 to 4 pick the skin directly; the animation below looks it up in skins by
        // this value.
        if(Input.GetKeyDown(KeyCode.Alpha1)){
            playerSkin = PlayerSkins.Default;
        }
        if(Input.GetKeyDown(KeyCode.Alpha2)){
            playerSkin = PlayerSkins.TopHat;
        }
        if(Input.GetKeyDown(KeyCode.Alpha3)){
            playerSkin = PlayerSkins.Dova;
        }
        if(Input.GetKeyDown(KeyCode.Alpha4)){
            playerSkin = PlayerSkins.Mimic;
        }

        // Hearts with an index below lives are shown; with lives 2 and three hearts, hearts 0 and
        // 1 show and heart 2 hides.
        for(int i = 0; i < Hearts.Length; i++){
            if(i < lives)
                Hearts[i].enabled = true;
            else
                Hearts[i].enabled = false;
        }

        BombImage.gameObject.SetActive(hasBomb);

        if (Time.frameCount % 5 == 0)
        {
            if (_lastSprite < skins.FirstOrDefault(q => q.skin == playerSkin).sprites.Length)
            {
                _lastSprite++;
            }
            if (_lastSprite >= skins.FirstOrDefault(q => q.skin == playerSkin).sprites.Length)
            {
                _lastSprite = 0;
            }

            _sr.sprite = skins.FirstOrDefault(q => q.skin == playerSkin).sprites[_lastSprite];
        }

        // This branch runs every frame after death, so Dead relies on isDead to save and change
        // the music only once.
        if (lives <= 0)
        {
            lives = 0;
            canMove = false;
            _sr.enabled = false;
            Dead();
            return;
        }

        // Each frame closes part of the gap to startPosY, then snaps there within 0.05 units and
        // enables control; Generator waits for canMove.
        if (!canMove)
        {
            _rb.position = Vector2.Lerp(_rb.position, new Vector2(0, startPosY), Time.deltaTime * lerpSpeed);
            if (Vector2.Distance(_rb.position, new Vector2(0, startPosY)) <= 0.05f)
            {
                canMove = true;
                _rb.position = new Vector2(0, startPosY);
            }
            return;
        }

        // Invulnerability ends invulnLength seconds of real time after the last hit and restores
        // full opacity.
        if(invulnerable && _invulnTimer + invulnLength < Time.realtimeSinceStartup){
            invulnerable = false;
            Color newColor = origColor;
            newColor.a = 1;
            _sr.color = newColor;
        }

        float horizontal = Input.GetAxis("Horizontal");
        // A bomb clears every Obstacle present but leaves Pickups.
        if (Input.GetKeyDown(KeyCode.Space) && hasBomb)
        {
            hasBomb = false;
            foreach (Obstacle o in FindObjectsOfType<Obstacle>())
            {
                Destroy(o.gameObject);
            }
        }

        // 0.2 is a dead zone for small axis values; x stays clamped between moveMin and moveMax.
        if (Mathf.Abs(horizontal) > 0.2f)
        {
            _rb.position = new Vector2(Mathf.Clamp(_rb.position.x + horizontal * Time.deltaTime * MoveSpeed, moveMin, moveMax), _rb.position.y);
        }

        bobTime += Time.deltaTime;
        float y = sinY * Mathf.Sin(omegaY * bobTime);
        // Moving only deltaTime of the way toward an offset of sinY * sin(omegaY * t) gives a
        // gentle bob, not a jump.
        _rb.position = Vector2.Lerp(_rb.position, new Vector2(_rb.position.x, _rb.position.y + y), Time.deltaTime);

        // Score grows by one per frame, so it rises faster at higher frame rates.
        score++;
        scoreText.text = "Score: " + score.ToString("000000000");
    }

    void Dead()
    {
        if (isDead)
        {
            return;
        }

        if (FindObjectOfType<GameManager>().Save.HighScore < score)
            FindObjectOfType<GameManager>().Save.HighScore = score;

        isDead = true;
        FindObjectOfType<GameManager>().PlayerDead();
    }

    /// <summary>
    /// A hit is ignored while invulnerable. Otherwise it costs one life, starts the real-time timer
    /// and halves opacity.
    /// </summary>
    public void PlayerHit(){
        if(invulnerable){
            return;
        }
        lives--;
        invulnerable = true;
        _invulnTimer = Time.realtimeSinceStartup;
        Color newColor = origColor;
        newColor.a = 0.5f;
        _sr.color = newColor;
    }



}
