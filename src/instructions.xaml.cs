/*
 * Page code-behind with no logic beyond loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace hybridTest
{
    public partial class Page3 : PhoneApplicationPage
    {
        public Page3()
        {
            InitializeComponent();
        }
    }
}
