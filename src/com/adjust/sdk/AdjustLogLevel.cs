/*
 * Seven log levels numbered one to seven, from Verbose up to Suppress.
 */
using UnityEngine;

namespace com.adjust.sdk {
    public enum AdjustLogLevel {
        Verbose = 1,
        Debug,
        Info,
        Warn,
        Error,
        Assert,
        Suppress
    }
}
