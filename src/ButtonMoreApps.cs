/*
 * Declares a serializable MonoBehaviour that has no members.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ButtonMoreApps : MonoBehaviour
{
}
