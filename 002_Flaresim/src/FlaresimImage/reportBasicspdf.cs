/*
 * Draws the same report page items as reportBasics, but onto an ABCpdf Graphics surface so the
 * layout can be written to PDF. The XML layout element is read the same way: each method handles
 * one child element name, maps its X/Y attributes through the coordinateMapper, and draws text,
 * unit symbols, images or lines in black. Drawing objects come from the ABCpdf Drawing namespace,
 * with System.Drawing enums and rectangles used where that API accepts them. Two things differ
 * from the GDI+ version: case data text that fits on one line is moved vertically by hand, and
 * logo bitmaps pass through an in-memory BMP stream. An exception ends the current method with
 * false.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Drawing;
using System.IO;

//libs
using WebSupergoo.ABCpdf13;
using WebSupergoo.ABCpdf13.Drawing;
using Flaresim.ErrorHandling;

namespace Flaresim.FlaresimImage
{
  /// <summary>
  /// Each method mirrors the same-named method of reportBasics, so a change to layout attributes or
  /// Var names has to be made in both classes.
  /// </summary>
  class reportBasicspdf
  {

    /// <summary>
    /// Returns true once every CaseData element has been handled; unknown Var values and empty
    /// results draw nothing.
    /// </summary>
    public static bool OutputCaseData(WebSupergoo.ABCpdf13.Drawing.Graphics G, System.Xml.Linq.XElement LayoutEl, coordinateMapper CM, fswCase Case)
    {

      try
      {
        foreach (System.Xml.Linq.XElement cd in LayoutEl.Elements("CaseData").Select(cd => cd))
        {
          string s = "";
          double X1 = generics.ReadFileDbl(cd.Attribute("X1").Value);
          double Y1 = generics.ReadFileDbl(cd.Attribute("Y1").Value);
          double X2 = generics.ReadFileDbl(cd.Attribute("X2").Value);
          double Y2 = generics.ReadFileDbl(cd.Attribute("Y2").Value);
          string FontName = fswIsoPlotOptions.GetFontName(cd.Attribute("Font").Value);
          int FontSize = Convert.ToInt32(cd.Attribute("Size").Value);
          string FontStyle = "Normal";
          if (cd.Attribute("Style") != null)
          {
            FontStyle = cd.Attribute("Style").Value;
          }

          string CData = cd.Element("Var").Value;
          fswCaseSummary CaseSummary = Case.CaseSummary;
          switch (CData)
          {
            case ("Title"):
              s = CaseSummary.Title;
              break;
            case ("DataFile"):
              s = CaseSummary.LastSavedAs;
              break;
            case ("Description"):
              s = CaseSummary.Description;
              break;
            case ("LastModified"):
              s = CaseSummary.LastSaved;
              break;
            case ("Author"):
              s = CaseSummary.Author;
              break;
            case ("Revision"):
              s = CaseSummary.Revision;
              break;
            case ("CheckedBy"):
              s = CaseSummary.CheckedBy;
              break;
            case ("FSWVersion"):
              s = fswFlaresim.FSWVersion;
              break;
            case ("ActiveCaseName"):
              s = CaseSummary.CaseName;
              break;
            case ("ActiveCaseTag"):
              s = CaseSummary.CaseTag;
              break;
            case ("ActiveCaseDesc"):
              s = CaseSummary.CaseDesc;
              break;
            case ("ActiveCaseTime"):
              s = CaseSummary.CaseTime;
              break;
          }

          if (s != "")
          {
            // generics.GetFontStyle resolves the style name to a System.Drawing FontStyle, which
            // is then converted to ABCpdf's own style type.
            WebSupergoo.ABCpdf13.Drawing.Font rFont = new WebSupergoo.ABCpdf13.Drawing.Font(FontName, (float)FontSize, WebSupergoo.ABCpdf13.Drawing.FontInfoConvert.ToFontStyle(generics.GetFontStyle(FontStyle)));
            WebSupergoo.ABCpdf13.Drawing.Brush CLegendBrush = new WebSupergoo.ABCpdf13.Drawing.SolidBrush(WebSupergoo.ABCpdf13.Drawing.Color.Black);
            WebSupergoo.ABCpdf13.Drawing.StringFormat StrFormat = new WebSupergoo.ABCpdf13.Drawing.StringFormat();
            StrFormat.Alignment = System.Drawing.StringAlignment.Near;
            StrFormat.LineAlignment = System.Drawing.StringAlignment.Center;
            System.Drawing.RectangleF rt = new System.Drawing.RectangleF(CM.SinkFX(X1), CM.SinkFY(Y1), (CM.SinkFX(X2) - CM.SinkFX(X1)), (CM.SinkFY(Y2) - CM.SinkFY(Y1)));
            // The measured size of the string decides whether the manual vertical adjustment below
            // is applied.
            System.Drawing.SizeF w = G.MeasureString(s, rFont);
            // Only text narrower than the rectangle and containing no CRLF counts as a single
            // line; wider or multi-line text keeps the original rectangle top and is left to
            // DrawString.
            if (w.Width<rt.Width&&s.IndexOf("\r\n")==-1)
            {//single line
              // LineAlignment is set to Center above, so only the Center branch runs at present;
              // the other branches apply only if that setting changes.
              switch (StrFormat.LineAlignment)
              {
                case System.Drawing.StringAlignment.Near:
                  break;
                // The top moves to where a line of height w.Height sits in the middle of the box,
                // e.g. rt.Y=100, rt.Height=40 and w.Height=12 give 100+20-6=114.
                case System.Drawing.StringAlignment.Center:
                  //adjust up to center text vertically
                  rt.Y = rt.Y + (rt.Height / 2) - (w.Height / 2);
                  break;
                case System.Drawing.StringAlignment.Far:
                  //adjust up to push text to bottom
                  rt.Y = rt.Y + w.Height;
                  break;
              }
            }

            // The adjusted rectangle keeps its original height, so moving its top also moves its
            // bottom by the same amount.
            G.DrawString(s, rFont, CLegendBrush, rt, StrFormat);

          }
        }

        return true;
      }
      catch (Exception ex)
      {
        fsexFlaresimException fsex = new fsexFlaresimException("Unexpected exception processing graphic report case data", ex);
        return false;
      }
    }

    /// <summary>
    /// Draws each Text element's content at the mapped point X,Y, left aligned and vertically
    /// centred on Y as in the GDI+ version, with no measuring step.
    /// </summary>
    public static bool OutputText(WebSupergoo.ABCpdf13.Drawing.Graphics G, System.Xml.Linq.XElement LayoutEl, coordinateMapper CM)
    {

      try
      {
        foreach (System.Xml.Linq.XElement txt in LayoutEl.Elements("Text").Select(txt => txt))
        {
          string s = "";
          double X = generics.ReadFileDbl(txt.Attribute("X").Value);
          double Y = generics.ReadFileDbl(txt.Attribute("Y").Value);
          string FontName = fswIsoPlotOptions.GetFontName(txt.Attribute("Font").Value);
          int FontSize = Convert.ToInt32(txt.Attribute("Size").Value);
          string FontStyle = "Normal";
          if (txt.Attribute("Style") != null)
          {
            FontStyle = txt.Attribute("Style").Value;
          }

          s = txt.Value;

          if (s != "")
          {
            WebSupergoo.ABCpdf13.Drawing.Font rFont = new WebSupergoo.ABCpdf13.Drawing.Font(FontName, (float)FontSize, WebSupergoo.ABCpdf13.Drawing.FontInfoConvert.ToFontStyle(generics.GetFontStyle(FontStyle)));
            WebSupergoo.ABCpdf13.Drawing.Brush CLegendBrush = new WebSupergoo.ABCpdf13.Drawing.SolidBrush(WebSupergoo.ABCpdf13.Drawing.Color.Black);
            WebSupergoo.ABCpdf13.Drawing.StringFormat StrFormat = new WebSupergoo.ABCpdf13.Drawing.StringFormat();
            StrFormat.Alignment = System.Drawing.StringAlignment.Near;
            StrFormat.LineAlignment = System.Drawing.StringAlignment.Center;
            G.DrawString(s, rFont, CLegendBrush, CM.SinkFX(X), CM.SinkFY(Y), StrFormat);

          }
        }

        return true;
      }
      catch (Exception ex)
      {
        fsexFlaresimException fsex = new fsexFlaresimException("Unexpected exception processing graphic report text", ex);
        return false;
      }
    }


    /// <summary>
    /// Draws the interface unit symbol for the quantity named in each Unit element at the mapped
    /// point X,Y; an unknown quantity returns null and is skipped.
    /// </summary>
    public static bool OutputUnits(WebSupergoo.ABCpdf13.Drawing.Graphics G, System.Xml.Linq.XElement LayoutEl, coordinateMapper CM)
    {

      try
      {
        foreach (System.Xml.Linq.XElement un in LayoutEl.Elements("Unit").Select(un => un))
        {
          string s = "";
          double X = generics.ReadFileDbl(un.Attribute("X").Value);
          double Y = generics.ReadFileDbl(un.Attribute("Y").Value);
          string FontName = fswIsoPlotOptions.GetFontName(un.Attribute("Font").Value);
          int FontSize = Convert.ToInt32(un.Attribute("Size").Value);
          string FontStyle = "Normal";
          if (un.Attribute("Style") != null)
          {
            FontStyle = un.Attribute("Style").Value;
          }

          string sQ = un.Value;
          quantity Q = fswFlaresim.UnitMgr.GetQuantity(sQ);
          if (Q != null)
          {
            s = Q.InterfaceUnit.Symbol;
          }

          if (s != "")
          {
            WebSupergoo.ABCpdf13.Drawing.Font rFont = new WebSupergoo.ABCpdf13.Drawing.Font(FontName, (float)FontSize, WebSupergoo.ABCpdf13.Drawing.FontInfoConvert.ToFontStyle(generics.GetFontStyle(FontStyle)));
            WebSupergoo.ABCpdf13.Drawing.Brush CLegendBrush = new WebSupergoo.ABCpdf13.Drawing.SolidBrush(WebSupergoo.ABCpdf13.Drawing.Color.Black);
            WebSupergoo.ABCpdf13.Drawing.StringFormat StrFormat = new WebSupergoo.ABCpdf13.Drawing.StringFormat();
            StrFormat.Alignment = System.Drawing.StringAlignment.Near;
            StrFormat.LineAlignment = System.Drawing.StringAlignment.Center;
            G.DrawString(s, rFont, CLegendBrush, CM.SinkFX(X), CM.SinkFY(Y), StrFormat);

          }
        }

        return true;
      }
      catch (Exception ex)
      {
        fsexFlaresimException fsex = new fsexFlaresimException("Unexpected exception processing graphic report units", ex);
        return false;
      }
    }

    /// <summary>
    /// Places each Logo image file in the rectangle between the mapped corners X1,Y1 and X2,Y2,
    /// resolving names without a backslash against the application folder.
    /// </summary>
    public static bool OutputLogo(WebSupergoo.ABCpdf13.Drawing.Graphics G, System.Xml.Linq.XElement LayoutEl, coordinateMapper CM)
    {

      try
      {
        foreach (System.Xml.Linq.XElement lg in LayoutEl.Elements("Logo").Select(lg => lg))
        {

          double X1 = generics.ReadFileDbl(lg.Attribute("X1").Value);
          double Y1 = generics.ReadFileDbl(lg.Attribute("Y1").Value);
          double X2 = generics.ReadFileDbl(lg.Attribute("X2").Value);
          double Y2 = generics.ReadFileDbl(lg.Attribute("Y2").Value);
          string s = lg.Value;
          if (!s.Contains("\\"))
          {
            s = fswFlaresim.AppFolderPath + globals.FSWAppFolder + s;
          }
          // A missing or unreadable file throws here and ends the method with false, so any logos
          // after it are not drawn.
          System.Drawing.Bitmap bm = new System.Drawing.Bitmap(s);
          MemoryStream stream = new MemoryStream();
          // The bitmap is re-encoded as BMP in memory so that ABCpdf can build its own image from
          // a stream instead of from the System.Drawing object.
          bm.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
          WebSupergoo.ABCpdf13.Drawing.Image image = WebSupergoo.ABCpdf13.Drawing.Image.FromStream(stream);

          // Width and height are mapped differences, e.g. SinkFY(Y1)=40 and SinkFY(Y2)=90 give a
          // height of 50.
          System.Drawing.RectangleF rt = new System.Drawing.RectangleF(CM.SinkFX(X1), CM.SinkFY(Y1), (CM.SinkFX(X2) - CM.SinkFX(X1)), (CM.SinkFY(Y2) - CM.SinkFY(Y1)));
          //cannot put image into 'using' hence need dispose
          G.DrawImage(image, rt);
          // Only the source bitmap is released here; it is no longer needed once the ABCpdf image
          // has been created and drawn.
          bm.Dispose();

        }

        return true;
      }
      catch (Exception ex)
      {
        fsexFlaresimException fsex = new fsexFlaresimException("Unexpected exception processing graphic report logo", ex);
        return false;
      }
    }

    /// <summary>
    /// Draws a black line for each Line element between the mapped points X1,Y1 and X2,Y2 using an
    /// ABCpdf Pen.
    /// </summary>
    public static bool OutputLines(WebSupergoo.ABCpdf13.Drawing.Graphics G, System.Xml.Linq.XElement LayoutEl, coordinateMapper CM)
    {

      try
      {
        foreach (System.Xml.Linq.XElement ln in LayoutEl.Elements("Line").Select(ln => ln))
        {

          double X1 = generics.ReadFileDbl(ln.Attribute("X1").Value);
          double Y1 = generics.ReadFileDbl(ln.Attribute("Y1").Value);
          double X2 = generics.ReadFileDbl(ln.Attribute("X2").Value);
          double Y2 = generics.ReadFileDbl(ln.Attribute("Y2").Value);
          // LineWidth is parsed with Convert.ToSingle, which follows the current culture's number
          // format, rather than with generics.ReadFileDbl as the coordinates are.
          float LineWidth = Convert.ToSingle(ln.Attribute("LineWidth").Value);
          WebSupergoo.ABCpdf13.Drawing.Pen p = new WebSupergoo.ABCpdf13.Drawing.Pen(WebSupergoo.ABCpdf13.Drawing.Color.Black, LineWidth);
          G.DrawLine(p, CM.SinkFX(X1), CM.SinkFY(Y1), CM.SinkFX(X2), CM.SinkFY(Y2));

        }

        return true;
      }
      catch (Exception ex)
      {
        // As in the other methods, the exception wrapper is created and false is returned; nothing
        // is rethrown.
        fsexFlaresimException fsex = new fsexFlaresimException("Unexpected exception processing graphic report lines", ex);
        return false;
      }
    }
  }
}
