using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Forms;
using Flaresim.ErrorHandling;

namespace Flaresim
{
    /// <summary>
    /// This defines a collection of fswLocation objects
    /// </summary>
    public class fswLocations : fswObjColln, System.Collections.IEnumerable
    {
        // Local variable to define points
        System.Collections.Generic.List<fswLocation> _locations;

        #region Basic Methods

        /// <summary>
        /// Create a collection of points
        /// </summary>
        /// <param name="Case">The case that owns this collection</param>
        public fswLocations(fswObj Case): base(Case, "Locations")
        {
            // Lookups and saving follow this list's order, so the first entry with a given key or
            // name is the one that wins.
            _locations = new List<fswLocation>();
        }
        public override System.Collections.IEnumerable ObjIterator()
        {
            foreach (fswLocation g in this._locations)
            {
                yield return g;
            }
        }

        /// <summary>
        /// Remove the location that matches a particual key from the collection
        /// </summary>
        /// <param name="ObjKey">The key to remove</param>
        /// <param name="Notify">Notify all locations that one has been removed?</param>
        /// <returns>The point that was removed</returns>
        public fswLocation Remove(string ObjKey, bool Notify)
        {
            // Unknown keys give null here, and the List.Remove below then returns false, so the
            // method returns null without notifying anyone.
            fswLocation g = this.GetPoint(ObjKey);

            // Remove it
            if (this._locations.Remove(g))
            {
                // Only the remaining points are told, so any that referred to the removed one can
                // refresh their reference choices.
                if (Notify == true)
                {
                    // Tell all other
                    foreach (fswLocation p in _locations)
                    {
                        if (p != g)
                        {
                            // Tell It
                            p.UpdateView(p, globals.fswUpdateViewEnum.uvReferences);
                        }
                    }
                }

                // Return the one we removed
                return g;
            }

            return null;
        }

        /// <summary>
        /// Return the enumerator for use in "foreach" loops
        /// </summary>
        /// <returns>The points enumerator</returns>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return this._locations.GetEnumerator();
        }

        /// <summary>
        /// Gets the object in the collection after the given one
        /// </summary>
        /// <param name="Previous">The one before</param>
        /// <returns>the next point</returns>
        public override fswObj GetNextObject(string Previous)
        {
            // Stepping goes by Name, not Key, so callers must pass the name of the previous point.
            if (this.Count() == 0)
            {
                return null;
            }

            // A null or empty name starts the walk at the first point.
            if (Previous == null || Previous == "")
            {
                return this._locations[0];
            }

            for (int i = 0; i < this.Count(); i++)
            {
                if (this._locations[i].Name == Previous)
                {
                    // Moving past the last point, or passing a name that is not in the list, both
                    // return null; a caller cannot tell the end of the list from an unknown name.
                    i++;
                    if (i >= this.Count())
                    {
                        return null;
                    }
                    else
                    {
                        return this._locations[i];
                    }
                }
            }

            return null;
        }
        #endregion

        #region Items Properties
        /// <summary>
        /// The count of items in the collection
        /// </summary>
        public override int Count()
        {
            return this._locations.Count<fswLocation>();
        }
        /// <summary>
        /// Add a new point to the collection
        /// </summary>
        /// <param name="NewPoint">The new point to add</param>
        /// <param name="Notify">Notify all locations that one has been added?</param>
        public void Add(fswLocation NewPoint, bool Notify)
        {
            // Check for same key
            int OldCount = this._locations.FindAll(p => p.Key == NewPoint.Key).Count<fswLocation>();
            // A point whose key is already present is not added, but the notification below still
            // runs for the existing points.
            if (OldCount == 0)
            {
                this._locations.Add(NewPoint);
                
            }

            // Reference choices are rebuilt on every point, including the new one, so any point
            // can now select the newcomer as its reference.
            if (Notify == true)
            {
                // Tell all other points
                foreach (fswLocation p in _locations)
                {
                    // Fix up any referencing this new point
                    p.ReferencePointString.SetObjectChoices();

                    // The new point gets no view update of its own, only the others.
                    if (p != NewPoint)
                    {
                        // Tell It
                        p.UpdateView(p, globals.fswUpdateViewEnum.uvReferences);
                    }
                }
            }
        }

        /// <summary>
        /// Get a point from the collection that matches a key
        /// </summary>
        /// <param name="Key">The key to match</param>
        /// <returns>The point</returns>
        public fswLocation GetPoint(string Key)
        {
            // Matching is exact and case sensitive; with duplicates the first one added is
            // returned.
            System.Collections.Generic.List<fswLocation> p = this._locations.FindAll(
                delegate(fswLocation lp)
                {
                    return lp.Key == Key;
                }
                );

            if (p.Count() > 0)
            {
                return p[0];
            }

            return null;
        }

        /// <summary>
        /// Get a point from the collection that matches a name
        /// </summary>
        /// <param name="Name">Name to match</param>
        /// <returns>The point</returns>
        public fswLocation GetPointName(string Name)
        {
            // Name lookup follows the same rules as key lookup: exact match, first hit, null when
            // none.
            System.Collections.Generic.List<fswLocation> p = this._locations.FindAll(
                delegate(fswLocation lp)
                {
                    return lp.Name == Name;
                }
                );

            if (p.Count() > 0)
            {
                return p[0];
            }

            return null;
        }



        #endregion

        #region Xml Methods
        /// <summary>
        /// Read terms from Xml
        /// </summary>
        /// <param name="El">The parent element</param>
        public void XmlRead(XElement El)
        {
            try
            {
                // Each Point element is one location; an element without a Name attribute throws
                // and is wrapped as a file error.
                foreach (XElement xp in El.Elements("Point").Select(xp => xp))
                {
                    // Get the name
                    string n = xp.Attribute("Name").Value;

                    // The saved name is used as both key and name, so keys read from a file equal
                    // the names.
                    fswLocation NewPoint = new fswLocation(this.Owner, n, n, null);

                    if (NewPoint != null)
                    {
                        // No notification during the read, because references may name points that
                        // have not been read yet; they are resolved later in RecallFixUp.
                        NewPoint.XmlRead(xp);

                        // Add to this case - but don't notify
                        this.Add(NewPoint, false);
                    }
                }
            }
            catch (fsexFlaresimException fe)
            {
                // Flaresim exceptions pass through unchanged; any other failure is wrapped as a
                // file error so callers see one exception family.
                throw fe;
            }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error reading Locations", e);
            }

        }

        /// <summary>
        /// Invoked when case is read after also calculates absolute coordinates
        /// </summary>
        public void RecallFixUp()
        {
            // Must run only after every point has been read, so that references can be resolved
            // against the whole list.
            try
            {
                // First do reference fix-ups
                foreach (fswLocation l in this.GetCase().Locations)
                {
                    // Origin is never stored in the file and has no reference to resolve, so it is
                    // skipped.
                    if (l.Name != "Origin")
                    {
                        // All references must be resolved before any absolute coordinates are
                        // calculated, because a point's position builds on the point it
                        // references.
                        l.RecallFixUp();
                    }
                }

                // Then calculate absolute coordinates
                foreach (fswLocation l in this.GetCase().Locations)
                {
                    // This will recurse down the list
                    l.CalculateAbsCoordinates(true);
                }
            }


            catch (fsexFlaresimException fe)
            {
                throw fe;
            }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error processing Locations", e);
            }
        }


        /// <summary>
        /// Save Points to the parent XML element
        /// </summary>
        /// <param name="El">The parent element</param>
        public void XmlSave(XElement El)
        {
            try
            {
                // Origin is left out here, and XmlRead therefore never gets an Origin element; the
                // case supplies it on its own.
                foreach(fswLocation p in _locations)
                {
                    // Don't save Origin point - because it is the same as the fixed global
                    if (p.Name != "Origin")
                    {
                        p.XmlSave(El);
                    }
                }
            }
            catch (fsexFlaresimException fe)
            {
                throw fe;
            }
            catch (Exception e)
            {
                throw new fsexFileException("Unknown error saving Locations", e);
            }
        }
        #endregion
    }
}
