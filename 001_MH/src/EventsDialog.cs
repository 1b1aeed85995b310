/*
 * Empty GuiController subclass with no members of its own.
 */
using UnityEngine;
using MH;
using UnityEngine.SceneManagement;

public class EventsDialog : GuiController
{

}
