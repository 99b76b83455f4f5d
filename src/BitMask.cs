/*
 * Empty Unity PropertyAttribute used as a field marker; it stores no data.
 */
using UnityEngine;

public class BitMask : PropertyAttribute {

    public BitMask() { }
}
