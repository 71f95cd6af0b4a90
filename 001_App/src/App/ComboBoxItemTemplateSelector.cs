/*
 * Picks the template for combo box content: the selected-item area, whose presenter is templated
 * by the ComboBox itself, gets one resource-keyed template, and other presenters get another.
 */
namespace App
{
    using System.Windows;
    using System.Windows.Controls;

    public sealed class ComboBoxItemTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            ContentPresenter presenter = (ContentPresenter)container;
            if (presenter.TemplatedParent is ComboBox)
            {
                return (DataTemplate)presenter.FindResource(ResourceStrings.Get(2130902331));
            }
            return (DataTemplate)presenter.FindResource(ResourceStrings.Get(2130902292));
        }
    }
}
