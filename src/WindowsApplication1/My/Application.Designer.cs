namespace WindowsApplication1.My {
    
    // The Visual Basic application that starts the program: it creates Form1 as its main form and
    // ends, through its Shutdown event, when that form closes.
    internal partial class MyApplication : global::Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase {
        
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        public MyApplication() : base(global::Microsoft.VisualBasic.ApplicationServices.AuthenticationMode.Windows) {
            this.IsSingleInstance = false;
            this.EnableVisualStyles = true;
            this.SaveMySettingsOnExit = true;
            this.ShutdownStyle = global::Microsoft.VisualBasic.ApplicationServices.ShutdownMode.AfterMainFormCloses;
        }
        
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        protected override void OnCreateMainForm() {
            this.MainForm = new global::WindowsApplication1.Form1();
        }
        
        [global::System.STAThreadAttribute()]
        internal static void Main(string[] Args) {
            global::System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            MyProject.Application.Run(Args);
        }
    }
    
    internal static partial class MyProject {
        
        private static readonly MyApplication m_MyApplication = new MyApplication();
        
        internal static MyApplication Application {
            get {
                return m_MyApplication;
            }
        }
    }
}
