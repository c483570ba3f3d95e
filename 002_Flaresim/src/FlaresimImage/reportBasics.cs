/*
 * Draws the fixed parts of a graphic report page onto a System.Drawing Graphics surface, taking
 * them from an XML layout element: case summary fields, free text, unit symbols, logo bitmaps and
 * black lines. Each method walks the layout's child elements of one name and reads page
 * coordinates from their attributes. It converts those coordinates to device positions through the
 * shared coordinateMapper and then draws. The methods do not depend on each other and can be
 * called in any order. They all handle errors the same way: an exception stops the loop, is
 * wrapped in an fsexFlaresimException, and the method returns false, so items already drawn stay
 * on the page.
 */
using System;
using System.Linq; 
using System.Linq.Expressions;
using System.Drawing;


//libs
using Flaresim.ErrorHandling;

namespace Flaresim.FlaresimImage
{
  /// <summary>
  /// Static helpers for the GDI+ surface; reportBasicspdf repeats the same layout handling for PDF
  /// output.
  /// </summary>
  class reportBasics
  {

    /// <summary>
    /// Draws one string per CaseData element, chosen by its Var child, inside the rectangle spanned
    /// by the mapped corners X1,Y1 and X2,Y2, and returns true once every element has been
    /// processed.
    /// </summary>
    public static bool OutputCaseData(Graphics G, System.Xml.Linq.XElement LayoutEl, coordinateMapper CM, fswCase Case)
    {

      try
      {
        // X1, Y1, X2, Y2, Font and Size are required attributes; a missing one throws on .Value
        // and ends the method with false.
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
          // Style is optional and defaults to Normal before generics.GetFontStyle turns it into a
          // FontStyle.
          if (cd.Attribute("Style") != null)
          {
            FontStyle = cd.Attribute("Style").Value;
          }

          string CData = cd.Element("Var").Value;
          fswCaseSummary CaseSummary = Case.CaseSummary;
          // A Var value not listed here leaves s empty, so the element is skipped rather than
          // failing. FSWVersion is the only entry taken from the application instead of the case.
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
            System.Drawing.Font rFont = new System.Drawing.Font(FontName, (float)FontSize, generics.GetFontStyle(FontStyle));
            System.Drawing.Brush CLegendBrush = System.Drawing.Brushes.Black;
            System.Drawing.StringFormat StrFormat = new System.Drawing.StringFormat();
            StrFormat.Alignment = System.Drawing.StringAlignment.Near;
            StrFormat.LineAlignment = System.Drawing.StringAlignment.Center;
            // Width and height are differences of mapped coordinates, e.g. SinkFX(X1)=100 and
            // SinkFX(X2)=250 give a width of 150, so the second corner must map to larger device
            // values than the first for the rectangle to have a positive size.
            System.Drawing.RectangleF rt = new System.Drawing.RectangleF(CM.SinkFX(X1), CM.SinkFY(Y1), (CM.SinkFX(X2) - CM.SinkFX(X1)), (CM.SinkFY(Y2) - CM.SinkFY(Y1)));
            G.DrawString(s, rFont, CLegendBrush, rt, StrFormat);

          }
        }

        return true;
      }
      catch (Exception ex)
      {
        // The wrapper is constructed but not thrown; the caller only sees the false return.
        fsexFlaresimException fsex = new fsexFlaresimException("Unexpected exception processing graphic report case data", ex);
        return false;
      }
    }

    /// <summary>
    /// Draws each Text element's own content at the mapped point X,Y. That point is the left edge
    /// of the text and, because LineAlignment is Center, its vertical middle.
    /// </summary>
    public static bool OutputText(Graphics G, System.Xml.Linq.XElement LayoutEl, coordinateMapper CM)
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

          // txt.Value joins all the text inside the element, so an empty element draws nothing.
          s = txt.Value;

          if (s != "")
          {
            System.Drawing.Font rFont = new System.Drawing.Font(FontName, (float)FontSize, generics.GetFontStyle(FontStyle));
            System.Drawing.Brush CLegendBrush = System.Drawing.Brushes.Black;
            System.Drawing.StringFormat StrFormat = new System.Drawing.StringFormat();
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
    /// Draws the display symbol of a unit quantity, named by each Unit element's content, at the
    /// mapped point X,Y with the same alignment as OutputText.
    /// </summary>
    public static bool OutputUnits(Graphics G, System.Xml.Linq.XElement LayoutEl, coordinateMapper CM)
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
          // An unknown quantity name returns null, so s stays empty and the element is skipped.
          quantity Q = fswFlaresim.UnitMgr.GetQuantity(sQ);
          if (Q != null)
          {
            s = Q.InterfaceUnit.Symbol;
          }

          if (s != "")
          {
            System.Drawing.Font rFont = new System.Drawing.Font(FontName, (float)FontSize, generics.GetFontStyle(FontStyle));
            System.Drawing.Brush CLegendBrush = System.Drawing.Brushes.Black;
            System.Drawing.StringFormat StrFormat = new System.Drawing.StringFormat();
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
    /// Stretches an image file named by each Logo element into the rectangle between the mapped
    /// corners X1,Y1 and X2,Y2.
    /// </summary>
    public static bool OutputLogo(Graphics G, System.Xml.Linq.XElement LayoutEl, coordinateMapper CM)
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
          // A name with no backslash is treated as a file in the application folder, e.g. logo.bmp
          // becomes AppFolderPath + FSWAppFolder + logo.bmp; a name containing a backslash is used
          // as given.
          if (!s.Contains("\\"))
          {
            s = fswFlaresim.AppFolderPath + globals.FSWAppFolder + s;
          }
          // A missing or unreadable file throws here, which ends the method with false and skips
          // any later logos.
          System.Drawing.Image bm = new Bitmap(s);


          System.Drawing.RectangleF rt = new System.Drawing.RectangleF(CM.SinkFX(X1), CM.SinkFY(Y1), (CM.SinkFX(X2) - CM.SinkFX(X1)), (CM.SinkFY(Y2) - CM.SinkFY(Y1)));
          G.DrawImage(bm, rt);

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
    /// Draws a black straight line for each Line element between the mapped points X1,Y1 and X2,Y2,
    /// using the pen width from LineWidth.
    /// </summary>
    public static bool OutputLines(Graphics G, System.Xml.Linq.XElement LayoutEl, coordinateMapper CM)
    {

      try
      {
        foreach (System.Xml.Linq.XElement ln in LayoutEl.Elements("Line").Select(ln => ln))
        {

          double X1 = generics.ReadFileDbl(ln.Attribute("X1").Value);
          double Y1 = generics.ReadFileDbl(ln.Attribute("Y1").Value);
          double X2 = generics.ReadFileDbl(ln.Attribute("X2").Value);
          double Y2 = generics.ReadFileDbl(ln.Attribute("Y2").Value);
          // The width goes through the same ReadFileDbl parser as the coordinates and is then
          // narrowed to float for the Pen.
          float LineWidth = Convert.ToSingle(generics.ReadFileDbl(ln.Attribute("LineWidth").Value));
          System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Brushes.Black, LineWidth);
          G.DrawLine(p, CM.SinkFX(X1), CM.SinkFY(Y1), CM.SinkFX(X2), CM.SinkFY(Y2));

        }

        return true;
      }
      catch (Exception ex)
      {
        fsexFlaresimException fsex = new fsexFlaresimException("Unexpected exception processing graphic report lines", ex);
        return false;
      }
    }
  }
}
