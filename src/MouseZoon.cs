/*
 * Handles food reaching the mouth: raises hunger by 15 and plays the eating sound. It advances the
 * kitchen tutorial step when a UIGuide exists and opens the mouth blend shape for 0.2 seconds.
 * After one second, and only outside the tutorial, it refills empty food slots.
 */
using UnityEngine;
using System.Collections;

public class MouseZoon : MonoBehaviour {
    public ProductFood[] productfoods;
    public AudioClip _eat_food;
    public SkinnedMeshRenderer playerRender;
    public AudioSource audiosource;
    public int mouseIndex = 8;

    void Awake()
    {
        // Falls back to any AudioSource in the scene.
        if (!audiosource)
        {
            audiosource = FindObjectOfType<AudioSource>();
        }
    }

	public void OnPickUp () {
        StartCoroutine(WaitToProductFood());

        if (PLayerStateManager.instance)
        {
            PLayerStateManager.instance.ChangeValueHunger(15);
        }

        audiosource.PlayOneShot(_eat_food);

        //教程用
        if (UIGuide.instance)
        {
            UIGuide.instance.kitchenroomStep1();
        }

        if (playerRender)
        {
            playerRender.SetBlendShapeWeight(mouseIndex, 100);
        }

        StartCoroutine(CloseMouse());
    }

    IEnumerator CloseMouse()
    {
        yield return new WaitForSeconds(0.2f);
        if (playerRender)
        {
            playerRender.SetBlendShapeWeight(mouseIndex, 0);
        }
    }

    IEnumerator WaitToProductFood()
    {
        yield return new WaitForSeconds(1);
        if (!UIGuide.instance)
        {
            foreach (ProductFood productFood in productfoods)
            {
                // A slot still holding food has a DelayRemoveFood child, so only slots without one
                // get new food.
                if (!productFood.GetComponentInChildren<DelayRemoveFood>())
                {
                    productFood.ProductFoodNow();
                }
            }
        }
    }
}
