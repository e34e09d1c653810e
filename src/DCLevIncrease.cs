/*
 * Serializable pair of an int lev and a float amount, with no logic of its own.
 */
using UnityEngine;
using System;


[System.Serializable]
public class DCLevIncrease
{
    public int lev;
    public float amount;
}
