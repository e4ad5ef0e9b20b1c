// Stand-in for the System.Drawing.PieChart control library (an outside library that can't be had
// here): a flat pie chart painting the given slices. ToolTips, EdgeColorType, ShadowStyle, FitChart
// and SliceRelativeHeight are accepted but not drawn.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace System.Drawing.PieChart
{
    public enum EdgeColorType { DarkerThanSurface }

    public enum ShadowStyle { GradualShadow }

    public class PieChartControl : Panel
    {
        private decimal[] fValues = new decimal[0];

        public PieChartControl()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public decimal[] Values
        {
            get { return fValues; }
            set
            {
                fValues = value ?? new decimal[0];
                Invalidate();
            }
        }

        public Color[] Colors { get; set; }
        public string[] Texts { get; set; }
        public string[] ToolTips { get; set; }
        public float[] SliceRelativeDisplacements { get; set; }
        public float EdgeLineWidth { get; set; }
        public EdgeColorType EdgeColorType { get; set; }
        public ShadowStyle ShadowStyle { get; set; }
        public bool FitChart { get; set; }
        public float InitialAngle { get; set; }
        public float LeftMargin { get; set; }
        public float RightMargin { get; set; }
        public float TopMargin { get; set; }
        public float BottomMargin { get; set; }
        public float SliceRelativeHeight { get; set; }

        protected override void OnPaint(PaintEventArgs aEvent)
        {
            base.OnPaint(aEvent);
            decimal lTotal = 0;
            foreach (decimal lValue in fValues)
            {
                lTotal += lValue;
            }
            if (lTotal <= 0)
            {
                return;
            }

            float lSize = Math.Min(Width - LeftMargin - RightMargin, Height - TopMargin - BottomMargin) * 0.8f;
            if (lSize <= 0)
            {
                return;
            }
            RectangleF lBounds = new RectangleF((Width - lSize) / 2, (Height - lSize) / 2, lSize, lSize);
            float lAngle = InitialAngle;
            for (int i = 0; i < fValues.Length; i++)
            {
                float lSweep = (float)(fValues[i] / lTotal) * 360f;
                double lMiddle = (lAngle + lSweep / 2) * Math.PI / 180;
                float lShift = SliceRelativeDisplacements != null && i < SliceRelativeDisplacements.Length ? SliceRelativeDisplacements[i] * lSize / 2 : 0;
                RectangleF lSlice = lBounds;
                lSlice.Offset((float)Math.Cos(lMiddle) * lShift, (float)Math.Sin(lMiddle) * lShift);
                Color lColor = Colors != null && i < Colors.Length ? Colors[i] : Color.Gray;
                using (Brush lBrush = new SolidBrush(lColor))
                using (Pen lPen = new Pen(ControlPaint.Dark(lColor), Math.Max(EdgeLineWidth, 1)))
                {
                    aEvent.Graphics.FillPie(lBrush, lSlice.X, lSlice.Y, lSlice.Width, lSlice.Height, lAngle, lSweep);
                    aEvent.Graphics.DrawPie(lPen, lSlice.X, lSlice.Y, lSlice.Width, lSlice.Height, lAngle, lSweep);
                }
                if (Texts != null && i < Texts.Length && lSweep > 0)
                {
                    float lRadius = lSize / 2 + lShift;
                    aEvent.Graphics.DrawString(Texts[i], Font, Brushes.Black,
                        lSlice.X + lSize / 2 + (float)Math.Cos(lMiddle) * lRadius * 0.6f,
                        lSlice.Y + lSize / 2 + (float)Math.Sin(lMiddle) * lRadius * 0.6f);
                }
                lAngle += lSweep;
            }
        }
    }
}
