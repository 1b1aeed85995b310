/*
 * Builds a dot-joined path by recursing up through ancestor UIMasterPath components, e.g. parent
 * "Player" plus own "Stats" gives "Player.Stats".
 */
namespace UiData {
  using UnityEngine;
  using System;

  [AddComponentMenu("NData/Master Path")]
  [Serializable]
  public class UIMasterPath : MonoBehaviour {
    public string MasterPath = string.Empty;

    public string GetFullPath() {
      var masterDataContext = UIUtils.GetComponentInParentsExcluding<UIMasterPath>(this.gameObject);
      // Without an ancestor the path is MasterPath alone, with no leading dot.
      string parentPath = masterDataContext == null ? string.Empty : masterDataContext.GetFullPath();
      string myMasterPath = string.IsNullOrEmpty(parentPath) ? MasterPath : parentPath + "." + MasterPath;
      return myMasterPath;
    }
  }
}
