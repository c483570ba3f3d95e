/*
 * Shows a fixed-border colour dialog with an 8-by-8 grid of named-colour swatches, built in code,
 * above the designer's OK and Cancel buttons. The constructor calls AddItem once per colour. Each
 * swatch is a read-only TextBox whose BackColor is the colour and whose Click is handled by
 * TextBox_Click. Clicking a swatch gives it a single border, restores the previous swatch, and
 * stores its colour in SelectedColor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Flaresim.FlaresimImage
{
    public partial class viewColorPicker : Form
    {
        /// <summary>
        /// Stays Color.Empty, the struct default, until a swatch is clicked, so pressing OK without
        /// a click leaves it empty.
        /// </summary>
        public Color SelectedColor { get; set; }
        List<TextBox> TBList;
        /// <summary>
        /// Swatch currently shown with a single border; null until the first click.
        /// </summary>
        TextBox _selectedBox;

        public viewColorPicker()
        {
            InitializeComponent();
            _selectedBox = null;

            TBList = new List<TextBox>();
            // The first number sets the horizontal slot and the second the vertical, so the eight
            // colours sharing a first number form one column.
            AddItem("White", 0, 0);
            AddItem("Gainsboro", 0, 1);
            AddItem("LightGray", 0, 2);
            AddItem("Silver", 0, 3);
            AddItem("DarkGray", 0, 4);
            AddItem("Gray", 0, 5);
            AddItem("DimGray", 0, 6);
            AddItem("Black", 0, 7);
            AddItem("MistyRose", 1, 0);
            AddItem("LightPink", 1, 1);
            AddItem("LightCoral", 1, 2);
            AddItem("Crimson", 1, 3);
            AddItem("Red", 1, 4);
            AddItem("FireBrick", 1, 5);
            AddItem("DarkRed", 1, 6);
            AddItem("Maroon", 1, 7);
            AddItem("PaleGoldenrod", 2, 0);
            AddItem("NavajoWhite", 2, 1);
            AddItem("Gold", 2, 2);
            AddItem("Orange", 2, 3);
            AddItem("DarkOrange", 2, 4);
            AddItem("SandyBrown", 2, 5);
            AddItem("Chocolate", 2, 6);
            AddItem("Sienna", 2, 7);
            AddItem("LightGoldenrodYellow", 3, 0);
            AddItem("LemonChiffon", 3, 1);
            AddItem("Khaki", 3, 2);
            AddItem("Yellow", 3, 3);
            AddItem("Goldenrod", 3, 4);
            AddItem("DarkGoldenrod", 3, 5);
            AddItem("DarkKhaki", 3, 6);
            AddItem("Olive", 3, 7);
            AddItem("PaleGreen", 4, 0);
            AddItem("LightGreen", 4, 1);
            AddItem("LawnGreen", 4, 2);
            AddItem("LimeGreen", 4, 3);
            AddItem("Green", 4, 4);
            AddItem("SeaGreen", 4, 5);
            AddItem("DarkGreen", 4, 6);
            AddItem("DarkOliveGreen", 4, 7);
            AddItem("PaleTurquoise", 5, 0);
            AddItem("Aquamarine", 5, 1);
            AddItem("MediumTurquoise", 5, 2);
            AddItem("Cyan", 5, 3);
            AddItem("MediumAquamarine", 5, 4);
            AddItem("CadetBlue", 5, 5);
            AddItem("Teal", 5, 6);
            AddItem("DarkSlateGray", 5, 7);
            AddItem("PowderBlue", 6, 0);
            AddItem("LightSkyBlue", 6, 1);
            AddItem("DeepSkyBlue", 6, 2);
            AddItem("CornflowerBlue", 6, 3);
            AddItem("RoyalBlue", 6, 4);
            AddItem("Blue", 6, 5);
            AddItem("MediumBlue", 6, 6);
            AddItem("DarkBlue", 6, 7);
            AddItem("Thistle", 7, 0);
            AddItem("Plum", 7, 1);
            AddItem("Violet", 7, 2);
            AddItem("Magenta", 7, 3);
            AddItem("Orchid", 7, 4);
            AddItem("MediumOrchid", 7, 5);
            AddItem("DarkOrchid", 7, 6);
            AddItem("DarkMagenta", 7, 7);
            
        }

        public void AddItem(string ColourName, int Row, int Col)
        {
            TextBox TB = new TextBox();
            TB.BorderStyle = BorderStyle.Fixed3D;
            TB.Name = ColourName;
            TB.BackColor = Color.FromName(ColourName);
            // Swatches sit on a 23-pixel pitch with a 4-pixel margin: Row 2, Col 3 gives (50, 73).
            // The last slot ends at 185, inside the 189-wide client area and above the buttons at
            // 188.
            TB.Location = new Point(Row * 23 + 4, Col * 23 + 4);
            TB.Size = new Size(20, 20);
            TB.Cursor = Cursors.Default;
            TB.Click += new EventHandler(TextBox_Click);
            // Read-only so a click selects the swatch without letting text be typed into it.
            TB.ReadOnly = true;

            this.Controls.Add(TB);
        }

        private void TextBox_Click(object sender, EventArgs e)
        {
            // Restore the previous swatch's 3D border before marking the new one; clicking the
            // same swatch again just marks it again.
            if (_selectedBox != null)
            {
                _selectedBox.BorderStyle = BorderStyle.Fixed3D;
            }
            _selectedBox = (TextBox) sender;
            _selectedBox.BorderStyle = BorderStyle.FixedSingle;
            this.SelectedColor = ((TextBox)sender).BackColor;
        }
    }
}
