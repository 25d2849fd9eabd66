/*
 * Scrolls a set of sprites at a constant speed in one of four directions and loops them into an
 * endless strip. Once a sprite has fully left the camera view on the side it moves toward, it is
 * placed just beyond the sprite farthest on the opposite side. The test uses the main camera's
 * view size, computed once on wake, and runs before each sprite's movement in the same frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollingBackground : MonoBehaviour
{
    public float Speed = 1f;
    public List<SpriteRenderer> sprites = new List<SpriteRenderer>();
    public Direction Dir = Direction.Right;
    private float heightCamera, widthCamera;
    private Vector3 PositionCam;
    private Camera cam;

    private void Awake()
    {
        cam = Camera.main;
        // An orthographic view is twice orthographicSize tall, and its width follows from the
        // aspect; size 5 at 16:9 gives 10 by about 17.78 world units.
        heightCamera = 2f * cam.orthographicSize;
        widthCamera = heightCamera * cam.aspect;
    }

    // Update is called once per frame
    void Update()
    {
        foreach (SpriteRenderer sprite in sprites)
        {
            if (Dir == Direction.Left)
            {
                // True once the sprite's right edge is left of the view's left edge, so the sprite
                // is wholly off screen before it is moved.
                if (sprite.transform.position.x + sprite.bounds.size.x / 2f < cam.transform.position.x - widthCamera / 2f)
                {
                    // Pivot ends as the sprite with the greatest x, the far end of the strip.
                    SpriteRenderer pivot = sprites[0];
                    foreach (SpriteRenderer s in sprites)
                    {
                        if (s.transform.position.x > pivot.transform.position.x)
                        {
                            pivot = s;
                        }
                    }
                    // Butts the sprite against the pivot's right edge at the pivot's height; a
                    // pivot at x = 10 with both sprites 20 wide puts it at x = 30. Passing a
                    // Vector2 sets z to 0.
                    sprite.transform.position = new Vector2(pivot.transform.position.x + pivot.bounds.size.x / 2f + sprite.bounds.size.x / 2f,
pivot.transform.position.y);
                }
            }
            else if (Dir == Direction.Right)
            {
                if (sprite.transform.position.x - sprite.bounds.size.x / 2f > cam.transform.position.x + widthCamera / 2f)
                {
                    SpriteRenderer pivot = sprites[0];
                    foreach (SpriteRenderer s in sprites)
                    {
                        if (s.transform.position.x < pivot.transform.position.x)
                        {
                            pivot = s;
                        }
                    }
                    sprite.transform.position = new Vector2(pivot.transform.position.x - pivot.bounds.size.x / 2f - sprite.bounds.size.x / 2f,
pivot.transform.position.y);
                }
            }
            else if (Dir == Direction.Down)
            {
                // Same wrap on the vertical axis: a sprite wholly below the view is stacked above
                // the highest sprite.
                if (sprite.transform.position.y + sprite.bounds.size.y / 2f < cam.transform.position.y - heightCamera / 2f)
                {
                    SpriteRenderer pivot = sprites[0];
                    foreach (SpriteRenderer s in sprites)
                    {
                        if (s.transform.position.y > pivot.transform.position.y)
                        {
                            pivot = s;
                        }
                    }
                    sprite.transform.position = new Vector2(pivot.transform.position.x, pivot.transform.position.y +
pivot.bounds.size.y / 2f + sprite.bounds.size.y / 2f);
                }
            }
            else if (Dir == Direction.Up)

            {
                if (sprite.transform.position.y - sprite.bounds.size.y / 2f > cam.transform.position.y + heightCamera / 2f)
                {
                    SpriteRenderer pivot = sprites[0];
                    foreach (SpriteRenderer s in sprites)
                    {
                        if (s.transform.position.y < pivot.transform.position.y)
                        {
                            pivot = s;
                        }
                    }
                    sprite.transform.position = new Vector2(pivot.transform.position.x, pivot.transform.position.y -
               pivot.bounds.size.y / 2f - sprite.bounds.size.y / 2f);
                }
            }
            if (Dir == Direction.Left)
            {
                // Translate moves along the sprite's local axes, Speed units per second scaled by
                // the frame time.
                sprite.transform.Translate(new Vector2(Time.deltaTime * Speed * -1, 0));
            }

            else if (Dir == Direction.Right)
            {
                sprite.transform.Translate(new Vector2(Time.deltaTime * Speed, 0));
            }
            else if (Dir == Direction.Down)
            {
                sprite.transform.Translate(new Vector2(0, Time.deltaTime * Speed * -1));
            }

            else if (Dir == Direction.Up)
            {
                sprite.transform.Translate(new Vector2(0, Time.deltaTime * Speed));
            }
        }
    }
}
/// <summary>
/// Each value selects its own edge test, pivot search and movement in ScrollingBackground.
/// </summary>
public enum Direction
{
    Up,
    Down,
    Left,
    Right
}
