/*
 * Picks the data template for a field item by its runtime type, so one items control can draw
 * simple and overlay fields differently with the two templates set from markup.
 */
using LandaLix.Models;
using System.Windows;
using System.Windows.Controls;

namespace LandaLix.Controls
{
    public class FieldTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SimpleFieldTemplate { get; set; }
        public DataTemplate OverlayFieldTemplate { get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Any other item, null included, falls through both checks and gets null.
            DataTemplate template = null;
            if (item is SimpleFieldModel)
            {
                template = SimpleFieldTemplate;
            }
            else if (item is OverlayFieldModel)
            {
                template = OverlayFieldTemplate;
            }
            return template;
        }
    }
}
