/*
 * UnityEvent type whose listeners receive three float arguments.
 */
using UnityEngine;
using UnityEngine.UI;

public class HSVChangedEvent : UnityEngine.Events.UnityEvent<float, float, float>
{ }
