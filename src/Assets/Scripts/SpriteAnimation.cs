/*
 * Plays a folder of sprites from Resources on this object's Image, showing each frame for
 * animationSpeed seconds. Looping starts a fresh coroutine, which reloads the sprites every cycle.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SpriteAnimation : MonoBehaviour
{
    private Sprite[] sprites;

    public IEnumerator PlayAnimation(string spriteLocation, float animationSpeed, bool loop)
    {
        sprites = Resources.LoadAll(spriteLocation, typeof(Sprite)).Cast<Sprite>().ToArray();
        Image image = gameObject.GetComponent<Image>();

        for (int i=0; i < sprites.Length; i++)
        {
            image.sprite = sprites[i];
            yield return new WaitForSeconds(animationSpeed);
        }

        if (loop)
            StartCoroutine(PlayAnimation(spriteLocation, animationSpeed, true));
    }

}
