/*
 * Two environment values in com.adjust.sdk: Sandbox is zero and Production is one.
 */
using UnityEngine;

namespace com.adjust.sdk {
    public enum AdjustEnvironment {
        Sandbox,
        Production
    }
}
