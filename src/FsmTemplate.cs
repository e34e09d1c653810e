/*
 * A ScriptableObject asset that holds a category string and an Fsm; when the asset is enabled, it
 * sets that Fsm's UsedInTemplate back to itself.
 */
using System;
using UnityEngine;
using HutongGames.PlayMaker;

[Serializable]
public class FsmTemplate : ScriptableObject
{
    [SerializeField]
    private string category;
    public Fsm fsm;

    public string Category
    {
        get
        {
            return category;
        }

        set
        {
            category = value;
        }
    }

    public void OnEnable()
    {
        if (fsm != null)
        {
            fsm.UsedInTemplate = this;
        }
    }
}
