/*
 * Edits each element of a numeric array with its own ResettableTrackBar, stacked one per element,
 * mapping between integer slider positions and values from Minimum to Maximum in increments of
 * Step. Setting TupleArray, Minimum, Maximum or Step rebuilds the sliders through
 * UpdateFromTupleArray. That method adds, shows or hides sliders and grows or shrinks the
 * control's Height to match. Moving a slider converts its position back with GetSliderValue,
 * stores it in the array and writes a copy of the array through the optional property descriptor
 * to the interactive component. _bUpdatingSliders stops that write-back while positions are being
 * set from the array.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using lorriVia.UI.Design;

namespace lorriVia.UI
{
    public class MultiSlider : UserControl
    {
        private IContainer components = null;

        /// <summary>
        /// Range bounds and step are boxed numbers. If any of them is float or double, the step
        /// count is computed in doubles; otherwise it is computed in ints.
        /// </summary>
        private object _minimum = 0f;
        private object _maximum = 1f;
        private object _step = 0.1f;
        private ToolTip _sliderToolTips;
        /// <summary>
        /// Values being edited. Elements keep their own numeric type when written back.
        /// </summary>
        private Array _tupleArray = new float[0];
        /// <summary>
        /// Sliders are kept once created and hidden when the array shrinks. Each slider's Tag holds
        /// its array index.
        /// </summary>
        private List<ResettableTrackBar> _sliders = new List<ResettableTrackBar>();

        private IWindowsFormsEditorService _editorService;
        private IInteractiveComponent _interactiveComponent;
        private PropertyDescriptor _interactivePropertyDescriptor;

        private bool _bEscapePressed;
        /// <summary>
        /// True while UpdateFromTupleArray sets slider positions, so slider_ValueChanged does not
        /// write them back.
        /// </summary>
        private bool _bUpdatingSliders;

        /// <summary>
        /// Tooltips appear without delay. Height starts at the vertical padding and grows by each
        /// slider's height.
        /// </summary>
        public MultiSlider()
        {
            InitializeComponent();

            components = new Container();
            _sliderToolTips = new ToolTip(components);
            _sliderToolTips.InitialDelay = 0;
            _sliderToolTips.ReshowDelay = 0;
            _sliderToolTips.AutoPopDelay = 5000;
            _sliderToolTips.ShowAlways = true;

            Height = Padding.Vertical;
        }

        /// <summary>
        /// Clones in both directions so callers never share the internal array.
        /// </summary>
        public Array TupleArray
        {
            get
            {
                return (Array)_tupleArray.Clone();
            }
            set
            {
                _tupleArray = (Array)value.Clone();
                UpdateFromTupleArray();
            }
        }
        /// <summary>
        /// Changing the range or the step recomputes the slider count and positions.
        /// </summary>
        public object Minimum
        {
            get
            {
                return _minimum;
            }
            set
            {
                _minimum = value;
                UpdateFromTupleArray();
            }
        }

        public object Maximum
        {
            get
            {
                return _maximum;
            }
            set
            {
                _maximum = value;
                UpdateFromTupleArray();
            }
        }

        public object Step
        {
            get
            {
                return _step;
            }
            set
            {
                _step = value;
                UpdateFromTupleArray();
            }
        }

        public ToolTip Labels
        {
            get
            {
                return _sliderToolTips;
            }
        }

        public IWindowsFormsEditorService EditorService
        {
            get
            {
                return _editorService;
            }
            set
            {
                _editorService = value;
            }
        }

        public IInteractiveComponent InteractiveComponent
        {
            get
            {
                return _interactiveComponent;
            }
            set
            {
                _interactiveComponent = value;
            }
        }

        public PropertyDescriptor InteractivePropertyDescriptor
        {
            get
            {
                return _interactivePropertyDescriptor;
            }
            set
            {
                _interactivePropertyDescriptor = value;
            }
        }

        public bool EscapePressed
        {
            get
            {
                return _bEscapePressed;
            }
        }

        /// <summary>
        /// The element's type picks the arithmetic: float or double elements use doubles, other
        /// types use ints, and the result is converted back to the element's type. With a nonzero
        /// step the value is the lower bound plus position times step, so range 0..1 with step 0.1
        /// at position 5 gives 0.5. With step 0, the range is spread evenly over the slider's
        /// positions.
        /// </summary>
        private object GetSliderValue(int i)
        {
            ResettableTrackBar slider = _sliders[i];
            object val;
            object tupleItem = _tupleArray.GetValue(i);
            if (tupleItem is float || tupleItem is double)
            {
                double fmin = (double)Convert.ChangeType(_minimum, typeof(double));
                double fmax = (double)Convert.ChangeType(_maximum, typeof(double));
                double fstep = Math.Abs((double)Convert.ChangeType(_step, typeof(double)));
                val = (fstep != 0)
                          ? (Math.Min(fmin, fmax) + (slider.Value - slider.Minimum) * fstep)
                          : (Math.Min(fmin, fmax) + (slider.Value - slider.Minimum) * Math.Abs(fmax - fmin) / (slider.Maximum - slider.Minimum));
            }
            else
            {
                int imin = (int)Convert.ChangeType(_minimum, typeof(int));
                int imax = (int)Convert.ChangeType(_maximum, typeof(int));
                int istep = Math.Abs((int)Convert.ChangeType(_step, typeof(int)));
                val = (istep != 0)
                          ? (Math.Min(imin, imax) + (slider.Value - slider.Minimum) * istep)
                          : (Math.Min(imin, imax) + (slider.Value - slider.Minimum) * Math.Abs(imax - imin) / (slider.Maximum - slider.Minimum));
            }
            return Convert.ChangeType(val, tupleItem.GetType());
        }

        private void UpdateTupleArray()
        {
            for (int i = 0; i < _sliders.Count && i < _tupleArray.Length; i++)
            {
                _tupleArray.SetValue(GetSliderValue(i), i);
            }
            if (_interactiveComponent != null && _interactivePropertyDescriptor != null)
            {
                _interactivePropertyDescriptor.SetValue(_interactiveComponent, TupleArray);
            }
        }

        /// <summary>
        /// Counts the steps needed to cover the range, rounding up. Doubles use Ceiling, and ints
        /// add one when the step leaves a remainder, so 0..10 with step 3 gives 4. A zero step
        /// leaves the count at 0, and then 1 is used.
        /// </summary>
        private void UpdateFromTupleArray()
        {
            int nSteps = 0;
            if (_minimum is float || _minimum is double || _maximum is float || _maximum is double || _step is float || _step is double)
            {
                double fmin = (double)Convert.ChangeType(_minimum, typeof(double));
                double fmax = (double)Convert.ChangeType(_maximum, typeof(double));
                double fstep = Math.Abs((double)Convert.ChangeType(_step, typeof(double)));
                if (fstep != 0)
                {
                    nSteps = (int)Math.Ceiling(Math.Abs(fmax - fmin) / fstep);
                }
            }
            else
            {
                int imin = (int)Convert.ChangeType(_minimum, typeof(int));
                int imax = (int)Convert.ChangeType(_maximum, typeof(int));
                int istep = Math.Abs((int)Convert.ChangeType(_step, typeof(int)));
                int iRange = Math.Abs(imax - imin);
                if (istep != 0)
                {
                    nSteps = iRange / istep;
                }
                if (istep * nSteps < iRange)
                {
                    nSteps++;
                }
            }
            nSteps = Math.Max(nSteps, 1);

            // Reuses the slider for index i if it exists, showing it and adding its height back.
            // Otherwise it creates the slider below the existing ones and grows Height.
            for (int i = 0; i < _tupleArray.Length; i++)
            {
                ResettableTrackBar slider;
                if (i < _sliders.Count)
                {
                    slider = _sliders[i];

                    if (!slider.Visible)
                    {
                        Height += slider.Height;
                        slider.Visible = true;
                    }
                }
                else
                {
                    slider = new ResettableTrackBar();
                    slider.Left = Padding.Left;
                    slider.Top = ClientSize.Height - Padding.Bottom; // add all sliders at the bottem 
                    slider.Width = ClientSize.Width - Padding.Horizontal;
                    slider.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                    // Tag links the slider to its array element for the event handlers.
                    slider.Tag = i;
                    slider.ValueChanged += new EventHandler(slider_ValueChanged);
                    slider.DoubleClick += new EventHandler(slider_DoubleClick);
                    _sliders.Add(slider);
                    Height += slider.Height;
                    Controls.Add(slider);
                }
                slider.Minimum = 0;
                slider.Maximum = nSteps;
                // With 10 steps and width 194, 100 / 194 is 0, so the frequency becomes 1; with
                // 100 steps it becomes 5.
                slider.TickFrequency = Math.Max(10 * nSteps / slider.Width, 1);
                // The middle position.
                slider.DefaultValue = nSteps / 2;

                object tupleItem = _tupleArray.GetValue(i);
                // Integer elements map by integer division, so 7 in 0..10 with step 2 gives
                // position 3.
                int nValue = 0;
                if (tupleItem is float || tupleItem is double)
                {
                    double fmin = (double)Convert.ChangeType(_minimum, typeof(double));
                    double fmax = (double)Convert.ChangeType(_maximum, typeof(double));
                    double fstep = Math.Abs((double)Convert.ChangeType(_step, typeof(double)));
                    double fValue = (double)Convert.ChangeType(tupleItem, typeof(double));
                    // Floor keeps a value between steps on the lower step.
                    // The factor keeps a value on a step there despite float rounding (0.5 / 0.1f).
                    nValue = (fstep != 0)
                                 ? ((int)Math.Floor((fValue - Math.Min(fmin, fmax)) / fstep * (1 + 1e-6)))
                                 : ((int)Math.Floor((fValue - Math.Min(fmin, fmax)) * nSteps / Math.Abs(fmax - fmin)));
                }
                else
                {
                    int imin = (int)Convert.ChangeType(_minimum, typeof(int));
                    int imax = (int)Convert.ChangeType(_maximum, typeof(int));
                    int istep = Math.Abs((int)Convert.ChangeType(_step, typeof(int)));
                    int nValueT = (int)Convert.ChangeType(tupleItem, typeof(int));
                    nValue = (istep != 0)
                                 ? ((nValueT - Math.Min(imin, imax)) / istep)
                                 : ((nValueT - Math.Min(imin, imax)) * nSteps / Math.Abs(imax - imin));
                }
                // Positions are clamped to the slider, and setting them writes no value back.
                _bUpdatingSliders = true;
                slider.Value = Math.Max(0, Math.Min(nValue, nSteps));
                _bUpdatingSliders = false;
            }
            // Sliders beyond the array length are hidden rather than removed, and their height is
            // taken off.
            for (int i = _tupleArray.Length; i < _sliders.Count; i++)
            {
                ResettableTrackBar slider = _sliders[i];
                if (slider.Visible)
                {
                    slider.Visible = false;
                    Height -= slider.Height;
                }
            }
        }

        /// <summary>
        /// The tooltip always shows the slider's current value, even during UpdateFromTupleArray.
        /// Only the write into the array and the host property is skipped then.
        /// </summary>
        private void slider_ValueChanged(object sender, EventArgs e)
        {
            TrackBar ctlSlider = (TrackBar)sender;
            int iTupleIndex = (int)ctlSlider.Tag;
            object value = GetSliderValue(iTupleIndex);
            _sliderToolTips.SetToolTip(ctlSlider, value.ToString());
            if (_bUpdatingSliders)
            {
                return;
            }
            _tupleArray.SetValue(value, iTupleIndex);
            if (_interactiveComponent != null && _interactivePropertyDescriptor != null)
            {
                _interactivePropertyDescriptor.SetValue(_interactiveComponent, TupleArray);
            }
        }

        /// <summary>
        /// Moves the slider to its middle position (5 of 0..10), which raises ValueChanged and so
        /// writes the new value back.
        /// </summary>
        private void slider_DoubleClick(object sender, EventArgs e)
        {
            TrackBar slider = (TrackBar)sender;
            slider.Value = slider.Minimum + (slider.Maximum - slider.Minimum) / 2;
        }

        /// <summary>
        /// Records Escape for EscapePressed and still passes the key to the base class.
        /// </summary>
        protected override bool ProcessDialogKey(Keys key)
        {
            if (key == Keys.Escape)
            {
                _bEscapePressed = true;
            }
            return base.ProcessDialogKey(key);
        }

        /// <summary>
        /// On explicit disposal, releases the tooltip container before the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Sets 3-pixel padding and font-based scaling while layout is suspended.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MultiSlider
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "MultiSlider";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
