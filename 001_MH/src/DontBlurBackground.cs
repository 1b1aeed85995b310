/*
 * Empty marker component with no fields or behavior.
 */
using UnityEngine;
using UnityDI;
using Elravan.Gui;

public class DontBlurBackground : MonoBehaviour
{

}
