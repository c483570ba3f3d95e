/*
 * A WinForms label that draws its text rotated by an angle in degrees, centred in the control. The
 * Text and RotationAngle setters each repaint the control; OnPaint moves the origin so that the
 * rotated text's box sits in the middle of the client area.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Flaresim
{
   public class customLabel : System.Windows.Forms.Label
   {
      private double rotationAngle;
      private string text;
      private System.ComponentModel.IContainer components;


      public customLabel()
      {
         InitializeComponent();
         rotationAngle=0;
         // Auto-size is turned off so a fixed size holds, since the label's own sizing assumes
         // horizontal text.
         this.AutoSize=false;
         this.Size=new Size(105,12);
      }

      [Category("Appearance"),Description("Rotation Angle")]
      public double RotationAngle
      {
         get
         {
            return rotationAngle;
         }
         set
         {
            rotationAngle=value;
            this.Invalidate();
         }
      }

      [Category("Appearance"),Description("Display Text")]
      public override string Text
      {
         get
         {
            return text;
         }
         set
         {
            text = value;
            this.Invalidate ();
         }
      }

      protected override void OnPaint(PaintEventArgs e)
      {
         Graphics g = e.Graphics;
         StringFormat format=new StringFormat();
         format.Alignment=StringAlignment.Center;
         format.Trimming=StringTrimming.None;
         Brush brush=new SolidBrush(this.ForeColor );
         float width,height;
         width = g.MeasureString(text, this.Font).Width;
         height = g.MeasureString(text, this.Font).Height;
         Rectangle rect;

         double angle = rotationAngle / 180 * System.Math.PI;
         rect = this.ClientRectangle;
         // Offsets the origin by half the rotated text box. At 0° this is ((W − width)/2, (H −
         // height)/2); at 90° it is ((W + height)/2, (H − width)/2), because the text then runs
         // downward and its height extends to the left.
         g.TranslateTransform( (float)(rect.Width + (height * System.Math.Sin(angle)) - (width* System.Math.Cos(angle)))/2, 
                                (float)(rect.Height - (height * System.Math.Cos(angle)) - (width * System.Math.Sin(angle)))/2); 
         g.RotateTransform((float)rotationAngle);
         g.DrawString(text,this.Font,brush,0,0);

         // Resets the transform so the rotation does not carry over to later drawing on this
         // Graphics.
         g.ResetTransform();
      }

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
      }

      protected override void Dispose( bool disposing )
      {
         if( disposing )
         {
            if(components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }
   }
}
