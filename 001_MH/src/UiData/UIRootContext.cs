/*
 * Holds the context at the top of a binding hierarchy; falls back to defaultContext in Awake.
 */
namespace UiData {
  using UnityEngine;
  using System;

  [AddComponentMenu("NData/Root Context")]
  [Serializable]
  public class UIRootContext : UIDataContext {
    public MonoBehaviourContext defaultContext;

    public UIRootContext() {
    }

    void Awake() {
      // A context set before Awake is kept rather than overwritten.
      if (defaultContext != null && _context == null)
        SetContext(defaultContext);
    }

    public void SetContext(IContext context) {
      _context = context;
    }
  }
}
