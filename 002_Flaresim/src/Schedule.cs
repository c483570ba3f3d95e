/*
 * Holds one named pipe schedule, a list of nominal sizes each with an internal diameter and wall
 * thickness, read from a Schedule XML element. XmlRead fills the list, sorts it by bore through
 * ByInternalDiameter and builds DiameterText. GetNomDiameter depends on that ascending order, so
 * XmlRead must run before the lookups.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using Flaresim.ErrorHandling;

namespace Flaresim
{
   public class Schedule
   {
      private bool mUserAdded;
      private List<NomDiameter> mNomDiameterList;
      private string mDiametersText;
      private string mSchName = "";
      public Schedule()
      {
         mNomDiameterList = new List<NomDiameter>();
      }

      public String SchName
      {
         get { return mSchName; }
         set { mSchName = value; }
      }

      public Boolean UserAdded
      {
         get { return mUserAdded; }
         set { mUserAdded = value; }
      }

      public List<NomDiameter> NomDiameterList
      {
         get { return this.mNomDiameterList; }
      }

      /// <summary>
      /// Null until XmlRead runs; after that it holds the size names in ascending bore order joined
      /// by '|', e.g. "2|3|4".
      /// </summary>
      public String DiameterText
      {
         get { return this.mDiametersText; }
      }

      public void XmlRead(XElement El)
      {
         try
         {
            mNomDiameterList.Clear();
            // A missing Name or UserAdded attribute throws here and reaches the outer catch as
            // fsexFileException.
            mSchName = El.Attribute("Name").Value;

            // Read the following variables
            mUserAdded = Convert.ToBoolean(El.Attribute("UserAdded").Value);

            var nomdiams = from xn in El.Elements("NomDiameter")
                           select xn;

            foreach (XElement xnom in nomdiams)
            {
               // A bad entry, such as one with a missing attribute, is skipped and the loop goes
               // on; its error does not leave this catch.
               try
               {
                  NomDiameter ND = new NomDiameter(xnom.Attribute("ND").Value,
                     generics.ReadFileDbl(xnom.Attribute("ID").Value),
                     generics.ReadFileDbl(xnom.Attribute("WT").Value));
                  mNomDiameterList.Add(ND);
               }
               catch (System.Exception ex)
               {
                  fsexFileException fsex = new fsexFileException("Unknown error reading xml file", ex);
               }
            }

            // Can't rely on order of schedule in schedule file
            // So sort schedule so actual lowest to highest ID
            mNomDiameterList.Sort(new ByInternalDiameter());

            // Make string of diameters in schedule
            if (mNomDiameterList.Count == 0)
               mDiametersText = "";
            else
            {
               mDiametersText = mNomDiameterList[0].NDName;
               for (int i = 1; i < mNomDiameterList.Count; i++)
                  mDiametersText = mDiametersText + "|" + mNomDiameterList[i].NDName;
            }

         }
         catch (fsexFlaresimException fse)
         {
            throw fse;
         }
         catch (System.Exception ex)
         {
            throw new fsexFileException("Unknown error reading xml file", ex);
         }
      }

      /// <summary>
      /// Compares the trimmed, lowercased query with NDName exactly as stored, so only a lowercase
      /// stored name can match. A miss returns Constants.Defines.UNKNOWN.
      /// </summary>
      public double GetIntDiameter(string NomSize)
      {
         string nsz = NomSize.Trim().ToLower();
         foreach (NomDiameter ND in mNomDiameterList)
         {
            if (nsz == ND.NDName)
               return ND.InternalDiameter;
         }
         return Constants.Defines.UNKNOWN;
      }

      /// <summary>
      /// Uses the same name rule as GetIntDiameter.
      /// </summary>
      public double GetWallThickness(string NomSize)
      {
         string nsz = NomSize.Trim().ToLower();
         foreach (NomDiameter ND in mNomDiameterList)
         {
            if (nsz == ND.NDName)
               return ND.WallThickness;
         }
         return Constants.Defines.UNKNOWN;
      }

      /// <summary>
      /// Returns the smallest size whose bore is at least ID, or "" when ID exceeds the largest
      /// bore, and needs at least one entry. With bores 50, 100 and 150, ID 120 stops at 100 and
      /// gives the 150 size, ID 100 gives the 100 size and ID 30 gives the 50 size.
      /// </summary>
      public string GetNomDiameter(double ID)
      {
         if (mNomDiameterList[mNomDiameterList.Count - 1].InternalDiameter < ID)
            return "";

         if (mNomDiameterList.Count == 1)
            return mNomDiameterList[0].NDName;

         // Scans downward; the first bore below ID means the next entry up is the smallest that
         // fits. If no bore is below ID, the loop ends and the smallest size is returned.
         for (int i = mNomDiameterList.Count - 1; i >= 0; i--)
         {
            if (mNomDiameterList[i].InternalDiameter < ID)
               return mNomDiameterList[i + 1].NDName;
         }
         return mNomDiameterList[0].NDName;
      }

      public class NomDiameter
      {
         public NomDiameter(string ND, double ID, double WT)
         {
            NDName = ND;
            InternalDiameter = ID;
            WallThickness = WT;
         }

         public string NDName { get; set; }
         public double InternalDiameter { get; set; }
         public double WallThickness { get; set; }
      }

      /// <summary>
      /// List.Sort is not stable, so sizes with equal bores may come out in either order.
      /// </summary>
      public class ByInternalDiameter : IComparer<NomDiameter>
      {
         public int Compare(NomDiameter ND1, NomDiameter ND2)
         {
            return ND1.InternalDiameter.CompareTo(ND2.InternalDiameter);
         }
      }
   }
}
