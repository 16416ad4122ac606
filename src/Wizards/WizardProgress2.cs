/*
 * Tracks and draws the steps of a wizard. GoTo moves one step and first raises LeavingStep with
 * the direction, so a handler can cancel by setting Cancelled. Otherwise it updates the index,
 * repaints and raises EnteringStep.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace XenAdmin.Wizards
{
    public class WizardProgressEventArgs : EventArgs
    {
        public readonly bool IsForwardsTransition;
        /// <summary>
        /// Set by a LeavingStep handler to stop the move. It is read only after all handlers
        /// return.
        /// </summary>
        public bool Cancelled;

        public WizardProgressEventArgs(bool isForwardsTransition)
        {
            IsForwardsTransition = isForwardsTransition;
        }
    }

    /// <summary>
    /// The steps of a wizard, listed down its side with the current one in bold. Moving between
    /// steps raises LeavingStep, which may cancel the move, then EnteringStep.
    /// </summary>
    public class WizardProgress2 : Control
    {
        public readonly List<XenTabPage> Steps = new List<XenTabPage>();
        private int current = 0;

        public event EventHandler<WizardProgressEventArgs> EnteringStep;
        public event EventHandler<WizardProgressEventArgs> LeavingStep;

        public WizardProgress2()
        {
            DoubleBuffered = true;
            BackColor = SystemColors.Window;
        }

        public XenTabPage CurrentStepTabPage
        {
            get { return Steps.Count == 0 ? null : Steps[current]; }
        }

        public bool IsFirstStep
        {
            get { return current == 0; }
        }

        public bool IsLastStep
        {
            get { return current == Steps.Count - 1; }
        }

        public void NextStep()
        {
            GoTo(1);
        }

        public void PreviousStep()
        {
            GoTo(-1);
        }

        private void GoTo(int delta)
        {
            // Moves past either end are ignored and raise no events, so Previous on the first step
            // does nothing.
            if (current + delta < 0 || current + delta >= Steps.Count)
                return;
            WizardProgressEventArgs e = new WizardProgressEventArgs(delta > 0);
            if (LeavingStep != null)
                LeavingStep(this, e);
            if (e.Cancelled)
                return;
            current += delta;
            Invalidate();
            if (EnteringStep != null)
                EnteringStep(this, new WizardProgressEventArgs(delta > 0));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                // Each step name is drawn 24 pixels below the last, starting at y 12, so the third
                // (i = 2) sits at y 60. The current step is bold and in ForeColor; the others are
                // grey.
                for (int i = 0; i < Steps.Count; i++)
                    TextRenderer.DrawText(e.Graphics, Steps[i].Text, i == current ? bold : Font,
                        new Point(8, 12 + i * 24), i == current ? ForeColor : SystemColors.GrayText);
            }
        }
    }
}
