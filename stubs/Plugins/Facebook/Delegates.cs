/*
 * Stands in for the Facebook SDK 6.x: the callback delegates.
 */
public delegate void FacebookDelegate(FBResult result);

public delegate void InitDelegate();

public delegate void HideUnityDelegate(bool isUnityShown);
