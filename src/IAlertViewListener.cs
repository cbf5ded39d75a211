/*
 * Callback contract with two methods, each taking one string, for positive and negative alert
 * button clicks.
 */
using UnityEngine;

public interface IAlertViewListener
{
    void onAlertButtonClicked(string s);
    void onAlertNegativeButtonClicked(string s);
}
