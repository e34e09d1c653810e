using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

//color picker内容
[System.Serializable]
public class ColorChangedEvent : UnityEvent<Color> { }
