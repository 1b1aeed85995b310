/*
 * Clones a template GameObject for one list item and gives the copy its own item data context and
 * index. Unity remaps references that point inside the cloned hierarchy, so nested templates that
 * pointed at their own root are reset to the original Template.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace UiData {
  [AddComponentMenu("NData/List Item Template")]
  [Serializable]
  public class UIListItemTemplate : MonoBehaviour {
    public GameObject Template;

    public UIListItemTemplate() {
    }

    /// <summary>
    /// Returns null when no Template is assigned; otherwise the returned clone has no parent.
    /// </summary>
    public GameObject Instantiate(Context itemContext, int index) {
      if (Template == null)
        return null;

      // get a copy of the template
      var instance = (GameObject)Instantiate(Template);
      // if the template references other templates that are inside them self
      // we need to patch up the reference after we have cloned it
      var templates = instance.GetComponentsInChildren<UIListItemTemplate>();
      foreach (var template in templates) {
        if (template.Template == instance)
          template.Template = Template;
      }
      // add a invisible context so the clone will behave like the original
      var itemDataContext = instance.AddComponent<UIItemDataContext>();
      // re-parent the item so it gets the item list layouting bindings
      instance.transform.SetParent(transform);
      itemDataContext.SetContext(itemContext);
      // Detaching happens only after SetContext, so the caller must place the instance.
      instance.transform.SetParent(null);
      // set the current item index
      itemDataContext.SetIndex(index);

      return instance;
    }
  }
}
