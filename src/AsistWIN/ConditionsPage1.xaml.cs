/*
 * Page whose whole content comes from its XAML; the code only loads it.
 */
using Microsoft.Maui.Controls;

namespace AsistWIN;

public partial class ConditionsPage1 : ContentPage
{
    public ConditionsPage1()
    {
        InitializeComponent();
    }
}
