/*
 * Defines an enum whose members all, column, row take values 0, 1, 2.
 */
using System.Windows;

namespace EffectLibrary {
    public enum ErgodicType { all, column, row }
}
