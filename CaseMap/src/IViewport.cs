/*
 * Contract for a view exposing a WPF resource dictionary, data-model setup and default layout.
 */
using System.Windows;

namespace CaseMap
{
    public interface IViewport
    {
        ResourceDictionary Res { get; }
        void InitialDataModels(); 
        void ApplyDefaultLayout();
    }
}
