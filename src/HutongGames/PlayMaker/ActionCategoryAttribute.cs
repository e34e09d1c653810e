/*
 * An attribute for classes that records a category as a string, either given directly or taken
 * from an ActionCategory value's name through ToString.
 */
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionCategoryAttribute : Attribute
    {
        readonly string category;
        public ActionCategoryAttribute(string category)
        {
            this.category = category;
        }

        public ActionCategoryAttribute(ActionCategory category)
        {
            this.category = category.ToString();
        }
    }
}
