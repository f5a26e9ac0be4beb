/*
 * Plays a particle effect at a screen position. SetUp must store the controller before ShowEffect,
 * which converts the screen point to world space through the shared helper, moves the effect
 * object there and restarts the particle system.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ptclCtrl : MonoBehaviour {
  [SerializeField] GameObject goBase;
  [SerializeField] ParticleSystem psEff;

  GameController gc;
  //**************************************************
  //ゲームコントローラセット
  //**************************************************
  public void SetUp(GameController GC) {
    gc = GC;
  }

  //**************************************************
  //エフェクト表示
  //**************************************************
  public void ShowEffect(Vector2 vec2) {
    // The world point lies one unit in front of the main camera.
    Vector3 vec3 = gc.uty.ChangeAxis_ScreenToWorld(vec2);

    goBase.transform.position = vec3;
    psEff.Play();
  }
}
