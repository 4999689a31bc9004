/*
 * A spin box that holds a float shown with three decimals. Its arrow buttons do not change the
 * value themselves; they raise UpDownPressed with the direction and leave the handler to set
 * Value. Typed text is committed on Enter or when focus leaves: a number that differs from the
 * current one sets Value and raises UpDownChanged, and text that cannot be parsed is replaced with
 * the current value.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Chanalyzer
{
    internal class StepSizeUpDown : UpDownBase
    {

        private float _value;
        public float Value {
            get { return _value; }
            // Every assignment redraws the text, so setting 0.5 shows "0.500".
            set { _value = value; UpdateEditText(); }
        }

        public StepSizeUpDown() {}

        public override void DownButton() {
            OnUpDownPressed(false);
            // Runs after the handler, so the text reflects whatever Value the handler set.
            UpdateEditText();
        }

        public override void UpButton() {
            OnUpDownPressed(true);
            UpdateEditText();
        }

        protected override void UpdateEditText() {
            // The "f3" format uses the current culture, so 1.23456 shows as "1.235".
            this.Text = this.Value.ToString("f3");
        }

        protected override void ValidateEditText() {
            base.ValidateEditText();
        }

        protected override void OnKeyPress(KeyPressEventArgs e) {
            base.OnKeyPress(e);
            if (e.KeyChar == '\r') { // enter, same as tab
                CheckForValueChange();                
            }
        }

        protected override void OnEnter(EventArgs e) {
            base.OnEnter(e);
            this.Focus(); // for right mouse scrolling
        }

        protected override void OnLeave(EventArgs e) {
            CheckForValueChange();            
            base.OnLeave(e);
        }

        private void CheckForValueChange() {
            float value;
            try {
                value = float.Parse(this.Text);
            }
            catch (FormatException) {
                UpdateEditText(); // probably not a number they entered
                return;
            }
            catch (OverflowException) {
                UpdateEditText();
                return;
            }
            // The values are compared exactly, so typing "0.5000" while Value is 0.5 raises no
            // event.
            if (value != Value) { // value has changed!
                Value = value;
                OnUpDownChanged(Value);
            }
        }

        public event UpDownPressedHandler UpDownPressed;
        private void OnUpDownPressed(bool up) {
            if (UpDownPressed != null) {
                UpDownPressed(this, up);
            }
        }

        public event UpDownChangedHandler UpDownChanged;
        private void OnUpDownChanged(float value) {
            if (UpDownChanged != null) {
                UpDownChanged(this, value);
            }
        }

    }
}
