/*
 * Declares a MonoBehaviour with no fields and no behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RoundManager2 : MonoBehaviour
{
}
