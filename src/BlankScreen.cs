using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Common.Controls
{
    /// <summary>
    /// Borderless window that shows a calibration pattern: the back zone, the middle zone at its
    /// top-left corner and, for the cut step, the lit cells of the middle zone.
    /// </summary>
    public class BlankScreen : Window
    {
        private readonly UniformGrid _midZone = new UniformGrid();

        /// <summary>
        /// Lit cells are red, the segment colour that MX's hardware path sends.
        /// </summary>
        private readonly Brush _lightBrush = Brushes.Red;

        private int _lightCount = 0;

        public BlankScreen()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            Canvas canvas = new Canvas();
            canvas.Children.Add(_midZone);
            Content = canvas;
        }

        public void SetDVIZoneInfo(int backWidth, int backHeight, int midWidth, int midHeight, Color backColor, Color midColor)
        {
            Width = backWidth;
            Height = backHeight;
            Background = new SolidColorBrush(backColor);
            _midZone.Width = midWidth;
            _midZone.Height = midHeight;
            _midZone.Background = new SolidColorBrush(midColor);
        }

        /// <summary>
        /// Divides the middle zone into rows x columns cells, none of them lit.
        /// </summary>
        public void GridSegmentation(int rows, int columns)
        {
            _midZone.Children.Clear();
            _lightCount = 0;
            _midZone.Rows = rows;
            _midZone.Columns = columns;
            for (int i = 0; i < rows * columns; i++)
            {
                _midZone.Children.Add(new Rectangle());
            }
        }

        /// <summary>
        /// Lights the next count cells, row by row, left to right.
        /// </summary>
        public void AddLightPoint(int count = 1)
        {
            for (int i = 0; i < count && _lightCount < _midZone.Children.Count; i++)
            {
                ((Rectangle)_midZone.Children[_lightCount++]).Fill = _lightBrush;
            }
        }

        /// <summary>
        /// Unlights the last lit cell, if there is one.
        /// </summary>
        public void DeletePonit()
        {
            if (_lightCount > 0)
            {
                ((Rectangle)_midZone.Children[--_lightCount]).Fill = null;
            }
        }

        public void DeletAllPoint()
        {
            while (_lightCount > 0)
            {
                DeletePonit();
            }
        }
    }
}
