/*
 * Creates list item instances from the Template prefab and gives each one its own item data
 * context. Instantiate returns null when there is no Template. Otherwise it clones the prefab,
 * repairs nested template references, adds a UIItemDataContext, sets its context and index, and
 * returns the clone with no parent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UiData
{
    [AddComponentMenu("NData/List Item Template")]
    [Serializable]
    public class UIListItemTemplate : MonoBehaviour
    {
        public GameObject Template;

        public GameObject Instantiate(Context itemContext, int index)
        {
            if (Template == null)
            {
                return null;
            }
            var obj = Instantiate(Template);

            // Prepare template
            var templates = obj.GetComponentsInChildren<UIListItemTemplate>();
            foreach (var template in templates)
            {
                // Unity remaps references inside a cloned hierarchy, so a nested template that
                // pointed at the prefab now points at the clone. Pointing it back means later
                // clones are still made from the prefab.
                if (template.Template == obj)
                {
                    template.Template = Template;
                }
            }

            var dataContext = obj.AddComponent<UIItemDataContext>();

            obj.transform.SetParent(transform);

            dataContext.SetContext(itemContext);

            // The clone sits under this object only while SetContext runs and ends with no parent,
            // so the caller has to place it.
            obj.transform.SetParent(null);

            dataContext.SetIndex(index);
            return obj;
        }
    }
}
