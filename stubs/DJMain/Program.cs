// Stand-in for DJMain.exe, the main program that the launcher starts and that this repository
// does not hold: it only shows one window titled "DJMain".
namespace DJMain
{
    using System.Windows.Forms;

    public static class Program
    {
        public static void Main()
        {
            Application.Run(new Form { Text = "DJMain" });
        }
    }
}
