/*
 * Declares an empty Unity component that PlayerController holds as its animation controller.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
}
