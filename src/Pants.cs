/*
 * Supplies five pants materials; mdlCtrl.SetUp applies one at random.
 */
using UnityEngine;

public class Pants : MonoBehaviour
{
  [SerializeField]
  public Material[] matPants = new Material[5];
}
