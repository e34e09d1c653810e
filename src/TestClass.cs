/*
 * Serializable holder of sample string, object, id, array, position and color fields.
 */
using UnityEngine;

[System.Serializable]
public class TestClass : object{

	public string myString;
	public GameObject go;
	public string go_id;
	public int[] myArray = { 2, 43, 12 };
	public Vector3 somePosition;
	public Color color;

}
