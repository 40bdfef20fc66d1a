/*
 * A FlexButton that detects a long press. MouseDown starts a 700 ms WinForms timer and MouseUp
 * stops it, so holding the button past the interval fires LongPress once. Releasing the left
 * button raises my_Click even after a long press, and ClickMode.Hover makes the base Click fire on
 * mouse hover.
 */
using System;
using System.Windows.Input;

namespace VelteRel.Wpf.Classes
{
    public class myButton2 : FlexButton.FlexButton
    {
        
        /// <summary>
        /// A WinForms timer raises Tick on the thread that started it, so LongPress handlers run on
        /// the UI thread.
        /// </summary>
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        public myButton2()
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
            this.ClickMode = System.Windows.Controls.ClickMode.Hover;
            this.MouseLeftButtonUp += myButton_MouseLeftButtonUp;

            // some timer properties
            timer.Interval = 700;
            timer.Tick += timer_Tick;
            this.MouseDown += myButton_MouseDown;
            this.MouseUp += myButton_MouseUp;
            kontrol = false;
        }

        public bool kontrol { get; set; }

        void myButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            timer.Stop();
        }

        void myButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            kontrol=false;
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes each press tick once. A release before 700 ms stops the timer,
            // so LongPress is not raised.
            timer.Stop();
            if (LongPress != null)
                LongPress(this, e); // cause this to happen after x milliseconds
        }

        void myButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (my_Click != null)
                this.my_Click(this, e);
        }

        /// <summary>
        /// A custom and the regular click event
        /// </summary>
        public event EventHandler my_Click;
        public event EventHandler LongPress;
    }
}
