/*
 * Coroutines that step a CanvasGroup's alpha by 0.1, from 0 up or from 1 down, waiting t seconds
 * between steps, so a fade lasts about eleven times t.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A class that handles UI fading in/out
/// NOTE: (Not used, uneffecient)
/// </summary>
public class UIFading {
    private static UIFading instance;

    private UIFading() {
        if (instance == null) {
            instance = this;
        }
    }

    public static IEnumerator IFadeIn(CanvasGroup fadingCanvas, float t) {
        // Only the first call stores an instance; objects made by later calls are dropped.
        new UIFading();
        for (float i = 0; i < 1.1f; i += 0.1f) {
            fadingCanvas.alpha = i;
            yield return new WaitForSeconds(t);
        }
    }

    public static IEnumerator IFadeOut(CanvasGroup fadingCanvas, float t) {
        new UIFading();
        for (float i = 1; i > -0.1f; i -= 0.1f) {
            fadingCanvas.alpha = i;
            yield return new WaitForSeconds(t);
        }
    }
}
