/*
 * A page listener interface with two callbacks, plus enums for transition edges and orientations.
 */
using UnityEngine;

public interface IWebViewListener {
    void onPageStarted(string s);
    void onPageFinished(string s);
}

public enum UniWebViewTransitionEdge {
    None,
    Top,
    Left,
    Bottom,
    Right
}

public enum UniWebViewOrientation {
    Portrait,
    LandScape
}
