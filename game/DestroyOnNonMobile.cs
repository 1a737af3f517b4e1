/*
 * Declares an empty component that holds no fields and runs no code.
 */
using UnityEngine;

public class DestroyOnNonMobile : MonoBehaviour
{
}
