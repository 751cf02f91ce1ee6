/*
 * Animates a UI Image by stepping through Sprites every fifth frame and looping back after the
 * last.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UISprite : MonoBehaviour
{
    Image _image;

    public Sprite[] Sprites;
    int _lastSprite;

    void Start()
    {
        _image = _image ?? GetComponent<Image>();
    }

    void Update()
    {
        // Stepping on Time.frameCount ties the speed to frame rate: 12 steps per second at 60 fps.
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

            _image.sprite = Sprites[_lastSprite];
        }
    }
}
