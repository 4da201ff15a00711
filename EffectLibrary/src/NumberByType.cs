/*
 * Defines an enum where row is 0 and column is 1.
 */
using System.Windows;

namespace EffectLibrary {
    public enum NumberByType { row, column };
}
