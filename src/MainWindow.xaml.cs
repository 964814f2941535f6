/*
 * Constructing the window starts a worker thread that tries to launch an executable, first through
 * the shell and then, if that throws, directly without a window. The outcome is passed back to the
 * UI thread through the image's dispatcher. On failure a message box is shown; on success the
 * window stays up for three seconds. Either way the application then shuts down.
 */
namespace Launcher
{
    using System;
    using System.Diagnostics;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// 如果文件路径为相对路径，有可能会Run失败
        /// </summary>
        public bool Run(string name)
        {
            // Process.Start returns null when no new process is started, which counts here as
            // failure; exceptions propagate to Running.
            Process process = Process.Start(name);
            if (null != process)
            {
                return true;
            }
            
            return false;
        }
       
        /// <summary>
        /// 该方法可以确保启动第三方EXE运行
        /// </summary>
        public bool RunAgain(string name)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = name;
            // Without shell execution the name is started directly as an executable, and
            // CreateNoWindow suppresses a console window.
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            Process process = Process.Start(startInfo);
            if (null != process)
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// 启动线程
        /// </summary>
        private void Running()
        {
            string name = @"DJMain.exe";
            bool started = false;
            try
            {              
                //原先一直只用这个方法会报异常
                started = Run(name);       
            }
            catch
            {
                // The fallback runs only when Run throws; a null return from Run does not trigger
                // it.
                try
                {
                    //这个方法也会报异常有的机子
                    started = RunAgain(name);

                }
                catch
                {

                }
            }
            
            // started is still false if both attempts threw or Run returned null.
            if(started == false)
            {
                //启动失败
                Action<Image> action = ShowMsgAndClose;
                // Running is on a worker thread, so UI work must be queued on the dispatcher.
                mImage.Dispatcher.BeginInvoke(action, new object[] { mImage });
            }
            else
            {
                // Keeps the window visible for three seconds after a successful launch.
                Thread.Sleep(3000);
                //启动成功
                Action<Image> action = MyClose;
                mImage.Dispatcher.BeginInvoke(action, new object[] { mImage });
            }                          
        }

        public void ShowMsgAndClose(Image obj)
        {
            ShowMsg(obj);
            MyClose(obj);
        }

        /// <summary>
        /// 弹出提示消息
        /// </summary>
        public void ShowMsg(Image obj)
        {
            MessageBox.Show("启动失败");
        }
        
        /// <summary>
        /// 关闭当前窗口
        /// </summary>
        public void MyClose(Image obj)
        {
            // Ends the whole application, not only this window; the image argument is not used.
            Application.Current.Shutdown();
        }

        /// <summary>
        /// MainWindow
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            // Launching on its own thread keeps the constructor from blocking while the window
            // appears.
            Thread thread = new Thread(Running);
            thread.Start();         
        }
        
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down, which this handler ensures.
            DragMove();
        }
    }
}
