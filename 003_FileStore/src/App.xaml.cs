using System.Windows;

namespace FileStore
{
    public partial class App : Application
    {
    }
}
