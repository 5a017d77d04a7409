using System.Windows;

namespace UpdatingTreeViewItemIndex
{
    public partial class App : Application
    {
    }
}
