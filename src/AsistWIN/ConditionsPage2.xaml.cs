/*
 * Page built entirely from its XAML; the constructor only loads that markup.
 */
using Microsoft.Maui.Controls;

namespace AsistWIN;

public partial class ConditionsPage2 : ContentPage
{
    public ConditionsPage2()
    {
        InitializeComponent();
    }
}
