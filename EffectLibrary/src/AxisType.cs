/*
 * Defines an enum of three axis values, x, y, z, numbered 0–2.
 */
using System.Windows;

namespace EffectLibrary {
    public enum AxisType  { x, y, z }
}
