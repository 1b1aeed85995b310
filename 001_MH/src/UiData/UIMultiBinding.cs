/*
 * Binding that returns its serialized Paths list unchanged as ReferencedPaths, so it can reference
 * several paths.
 */
namespace UiData {
  using System;
  using System.Collections.Generic;

  [Serializable]
  public class UIMultiBinding : UIBaseBinding {
    public List<string> Paths;

    public UIMultiBinding() {
    }

    public override IList<string> ReferencedPaths {
      get {
        return Paths;
      }
    }
  }
}
