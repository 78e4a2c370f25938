using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace VAN_0
{
    /// <summary>
    /// Form that re-applies fixed CPU affinity masks to a set of named processes, once at load and
    /// then every second.
    /// </summary>
    public class Van0Guard : System.Windows.Forms.Form
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timer1;

        public Van0Guard()
        {
            //
            // Windows Form 디자이너 지원에 필요합니다.
            //
            InitializeComponent();

            // This timer replaces the one created in InitializeComponent. Only this one is
            // started, so the affinity pass runs once per second.
            timer1 = new System.Windows.Forms.Timer();
            timer1.Interval = 1000; // 1초마다 실행
            timer1.Tick += new EventHandler(timer1_Tick);
            timer1.Start(); // 타이머 시작
        }

        /// <summary>
        /// Runs the startup checks in order: name check, duplicate check, browser launch, then the
        /// first affinity pass. Each failed check exits before any later step runs.
        /// </summary>
        private void Van0Guard_Load(object sender, EventArgs e)
        {
            //1=파일명 프로세스 감시
            Process[] processesByName = Process.GetProcessesByName("Van0guard");
            
            // GetProcessesByName matches the image name without ".exe". If the executable is
            // renamed, this instance is not counted and the result is empty.
            if (processesByName.Length < 1)
            {
                MessageBox.Show("이름이 변경되면 실행 할수 없습니다");
                Application.Exit();
                return;
            }
            
            //2=중복실행
            Process[] processes = Process.GetProcessesByName("Van0guard");

            // This instance is always counted here, so more than one match means another copy is
            // already running.
            if (processes.Length > 1)
            {
                MessageBox.Show("프로그램이 이미 실행되고 있습니다");
                Application.Exit();
                return;
            }

            //3=크롬 브라우저 윈도우
            FileInfo helperFileInfo = new FileInfo(@"C:\Windows\gallevia.co.kr.exe");
            
            // When the helper executable is present, no browser is opened.
            if (helperFileInfo.Exists)
            {
                
            }
            else
            {
                // The 32-bit Chrome install path is tried first. Otherwise the 64-bit path is
                // launched; when Chrome is at neither path, no browser is opened and the checks
                // go on.
                FileInfo chromeFileInfo = new FileInfo(@"C:\Program Files (x86)\Google\Chrome\Application\chrome.exe");

                if (chromeFileInfo.Exists)
                {
                    string url = "http://gallevia.co.kr";
                    ProcessStartInfo processStartInfo = new ProcessStartInfo(@"C:\Program Files (x86)\Google\Chrome\Application\chrome.exe", url);
                    Process.Start(processStartInfo);
                }
                else
                {
                    string url = "http://gallevia.co.kr";
                    ProcessStartInfo processStartInfo = new ProcessStartInfo(@"C:\Program Files\Google\Chrome\Application\chrome.exe", url);
                    try
                    {
                        Process.Start(processStartInfo);
                    }
                    catch (System.ComponentModel.Win32Exception)
                    {
                    }
                }

            }

            //4=프로세서 확인
            if (Environment.ProcessorCount == 10)
            {
                RunCpux225();
            }
            else
            if (Environment.ProcessorCount == 20)
            {
                RunCpux265();
            }
            else
            {
                MessageBox.Show("Intel Core Ultra CPU Only", "Error");
                Application.Exit();
            }
        }

        /// <summary>
        /// Repeats the processor-count dispatch every tick so that newly started game processes get
        /// pinned within about a second. Unknown counts do nothing here, because Load has already
        /// exited.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (Environment.ProcessorCount == 10)
            {
                RunCpux225();
            }
            else
            if (Environment.ProcessorCount == 20)
            {
                RunCpux265();
            }
            else
            {
            }
        }

        /// <summary>
        /// Mask table for 10 logical processors. Every mask stays within the low 6 bits, so each
        /// one fits this CPU.
        /// </summary>
        static void RunCpux225()
        {
            //byte 15=(0~3)
            Process[] processes = Process.GetProcessesByName("notepad");
            foreach (Process process in processes)
            {
                // 0 << 0 | 15 << 0 equals 15 (binary 1111), which means logical processors 0 to 3.
                SetAffinity(process, (IntPtr)(0 << 0 | 15 << 0));
            }

            // The flag is false when at least one process matched. The loop alone would already do
            // nothing on an empty array.
            bool noVgc = true;
            Process[] processes1 = Process.GetProcessesByName("vgc");
            if(processes1.Length != 0)
            {
                noVgc = false;
            }

            if (noVgc == false)
            {
                foreach (Process process in processes1)
                {
                    // 6 | 63 equals 63, because 6's bits lie inside 63. The result is binary
                    // 111111, which means logical processors 0 to 5.
                    SetAffinity(process, (IntPtr)(6 << 0 | 63 << 0));
                }
            }

            bool noVgk = true;
            Process[] processes2 = Process.GetProcessesByName("vgk");
            if (processes2.Length != 0)
            {
                noVgk = false;
            }

            if (noVgk == false)
            {
                foreach (Process process in processes2)
                {
                    SetAffinity(process, (IntPtr)(6 << 0 | 63 << 0));
                }
            }

            bool noRiotClientServices = true;
            Process[] processes3 = Process.GetProcessesByName("RiotClientServices");
            if (processes3.Length != 0)
            {
                noRiotClientServices = false;
            }

            if (noRiotClientServices == false)
            {
                foreach (Process process in processes3)
                {
                    // 0 | 63 equals 63, the same processors 0 to 5 as the 6 | 63 entries above.
                    SetAffinity(process, (IntPtr)(0 << 0 | 63 << 0));
                }
            }

            bool noLeagueClient = true;
            Process[] processes4 = Process.GetProcessesByName("LeagueClient");
            if (processes4.Length != 0)
            {
                noLeagueClient = false;
            }

            if (noLeagueClient == false)
            {
                foreach (Process process in processes4)
                {
                    SetAffinity(process, (IntPtr)(0 << 0 | 63 << 0));
                }
            }

            bool noLeagueOfLegends = true;
            Process[] processes5 = Process.GetProcessesByName("League of Legends");
            if (processes5.Length != 0)
            {
                noLeagueOfLegends = false;
            }

            if (noLeagueOfLegends == false)
            {
                foreach (Process process in processes5)
                {
                    SetAffinity(process, (IntPtr)(6 << 0 | 63 << 0));
                }
            }

            bool noValorant = true;
            Process[] processes6 = Process.GetProcessesByName("VALORANT");
            if (processes6.Length != 0)
            {
                noValorant = false;
            }

            if (noValorant == false)
            {
                foreach (Process process in processes6)
                {
                    SetAffinity(process, (IntPtr)(0 << 0 | 63 << 0));
                }
            }

            bool noValorant64 = true;
            Process[] processes7 = Process.GetProcessesByName("VALORANT-Win64-Shipping");
            if (processes7.Length != 0)
            {
                noValorant64 = false;
            }

            if (noValorant64 == false)
            {
                foreach (Process process in processes7)
                {
                    SetAffinity(process, (IntPtr)(0 << 0 | 63 << 0));
                }
            }

            bool no2Xko = true;
            Process[] processes8 = Process.GetProcessesByName("2XKO");
            if (processes8.Length != 0)
            {
                no2Xko = false;
            }

            if (no2Xko == false)
            {
                foreach (Process process in processes8)
                {
                    SetAffinity(process, (IntPtr)(0 << 0 | 63 << 0));
                }
            }

            bool no2Xko64 = true;
            Process[] processes9 = Process.GetProcessesByName("2XKO-Win64-Shipping");
            if (processes9.Length != 0)
            {
                no2Xko64 = false;
            }

            if (no2Xko64 == false)
            {
                foreach (Process process in processes9)
                {
                    SetAffinity(process, (IntPtr)(0 << 0 | 63 << 0));
                }
            }
        }

        /// <summary>
        /// Mask table for 20 logical processors. Every entry for the named game processes resolves
        /// to the same mask.
        /// </summary>
        static void RunCpux265()
        {
            Process[] processes = Process.GetProcessesByName("notepad");
            foreach (Process process in processes)
            {
                // 15 means logical processors 0 to 3, matching the mask used on the 10-processor
                // table.
                SetAffinity(process, (IntPtr)(0 << 0 | 15 << 0));
            }            

            bool noVgc = true;
            Process[] processes1 = Process.GetProcessesByName("vgc");
            if (processes1.Length != 0)
            {
                noVgc = false;
            }

            if (noVgc == false)
            {
                foreach (Process process in processes1)
                {
                    // 3 | 255 equals 255 (binary 11111111), which means logical processors 0 to 7.
                    // The bits for processors 8 to 19 stay clear.
                    SetAffinity(process, (IntPtr)(3 << 0 | 255 << 0));
                }
            }

            bool noVgk = true;
            Process[] processes2 = Process.GetProcessesByName("vgk");
            if (processes2.Length != 0)
            {
                noVgk = false;
            }

            if (noVgk == false)
            {
                foreach (Process process in processes2)
                {
                    SetAffinity(process, (IntPtr)(3 << 0 | 255 << 0));
                }
            }

            bool noRiotClientServices = true;
            Process[] processes3 = Process.GetProcessesByName("RiotClientServices");
            if (processes3.Length != 0)
            {
                noRiotClientServices = false;
            }

            if (noRiotClientServices == false)
            {
                foreach (Process process in processes3)
                {
                    SetAffinity(process, (IntPtr)(3 << 0 | 255 << 0));
                }
            }

            bool noLeagueClient = true;
            Process[] processes4 = Process.GetProcessesByName("LeagueClient");
            if (processes4.Length != 0)
            {
                noLeagueClient = false;
            }

            if (noLeagueClient == false)
            {
                foreach (Process process in processes4)
                {
                    SetAffinity(process, (IntPtr)(3 << 0 | 255 << 0));
                }
            }

            bool noLeagueOfLegends = true;
            Process[] processes5 = Process.GetProcessesByName("League of Legends");
            if (processes5.Length != 0)
            {
                noLeagueOfLegends = false;
            }

            if (noLeagueOfLegends == false)
            {
                foreach (Process process in processes5)
                {
                    SetAffinity(process, (IntPtr)(3 << 0 | 255 << 0));
                }
            }

            bool noValorant = true;
            Process[] processes6 = Process.GetProcessesByName("VALORANT");
            if (processes6.Length != 0)
            {
                noValorant = false;
            }

            if (noValorant == false)
            {
                foreach (Process process in processes6)
                {
                    SetAffinity(process, (IntPtr)(3 << 0 | 255 << 0));
                }
            }

            bool noValorant64 = true;
            Process[] processes7 = Process.GetProcessesByName("VALORANT-Win64-Shipping");
            if (processes7.Length != 0)
            {
                noValorant64 = false;
            }

            if (noValorant64 == false)
            {
                foreach (Process process in processes7)
                {
                    SetAffinity(process, (IntPtr)(3 << 0 | 255 << 0));
                }
            }

            bool no2Xko = true;
            Process[] processes8 = Process.GetProcessesByName("2XKO");
            if (processes8.Length != 0)
            {
                no2Xko = false;
            }

            if (no2Xko == false)
            {
                foreach (Process process in processes8)
                {
                    SetAffinity(process, (IntPtr)(3 << 0 | 255 << 0));
                }
            }

            bool no2Xko64 = true;
            Process[] processes9 = Process.GetProcessesByName("2XKO-Win64-Shipping");
            if (processes9.Length != 0)
            {
                no2Xko64 = false;
            }

            if (no2Xko64 == false)
            {
                foreach (Process process in processes9)
                {
                    SetAffinity(process, (IntPtr)(3 << 0 | 255 << 0));
                }
            }
        }

        /// <summary>
        /// Sets one process's mask. A process that has exited since the lookup, or that this
        /// account may not change, is skipped, so that the rest of the table is still applied and
        /// the tick does not end the program.
        /// </summary>
        static void SetAffinity(Process process, IntPtr mask)
        {
            try
            {
                process.ProcessorAffinity = mask;
            }
            catch (InvalidOperationException)
            {
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
        }

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the timer created in
            // InitializeComponent. The timer created in the constructor was not added to that
            // container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드
        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Van0Guard));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Van0Guard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.BackgroundImage = global::VAN_0.Properties.Resources.VanGuard;
            this.ClientSize = new System.Drawing.Size(313, 110);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Van0Guard";
            this.Text = "Vanguard Guard";
            this.Load += new System.EventHandler(this.Van0Guard_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
