/*
 * Loads the pipe schedules from the schedules file named in the preferences and looks them up by
 * name. ReadSchedulesFile opens the document and passes its Schedule_Definitions root to XmlRead.
 * XmlRead reads each Schedule element through Schedule.XmlRead, adds it with Add and rebuilds
 * ScheduleText.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using Flaresim.ErrorHandling;
using Flaresim;

namespace Flaresim
{
    public class Schedules
    {
       /// <summary>
       /// Static but reassigned in the constructor, so creating another Schedules empties the list
       /// seen through every instance.
       /// </summary>
       private static List<Schedule> mScheduleList;
       private static String mScheduleText;

       public Schedules()
       {
          mScheduleList = new List<Schedule>();
       }

       public List<Schedule> ScheduleList
       {
          get { return mScheduleList; }
       }

       public String ScheduleText
       {
          get { return mScheduleText; }
       }

       /// <summary>
       /// Matches the name exactly and case-sensitively, and returns null when no schedule or more
       /// than one has that name.
       /// </summary>
       public Schedule GetSchedule(string SchedName)
       {
          var sc = from Schedule s in mScheduleList
                   where s.SchName == SchedName
                   select s;
          if (sc.Count() == 1)
             return sc.FirstOrDefault<Schedule>();
          else
             return null;
       }

       public void ReadSchedulesFile()
       {
          try
          {
             // Read global schedules file
             XDocument docSchedules = XDocument.Load(fswFlaresim.Preferences.PipeSchedules);
             if (docSchedules != null)
             {
                XElement El = docSchedules.Element("Schedule_Definitions");
                if (El != null)
                   XmlRead(El);
                else
                   throw new fsexFlaresimException(
                      string.Format("Unable to find any schedule data in {0}", fswFlaresim.Preferences.PipeSchedules));
                docSchedules = null;
             }
             else
                throw new fsexFlaresimException("Fatal Error, unable to find schedules file");
          }
          catch (fsexFlaresimException fse)
          {
             // Rethrow these
             throw fse;
          }
          catch (System.Exception ex)
          {
             throw new fsexFlaresimException("Fatal Error, unable to read schedules file", ex);
          }

       }

       /// <summary>
       /// The list is not cleared here, so schedules from an earlier read stay and same-named ones
       /// in this read are dropped by Add. ScheduleText lists every name in list order.
       /// </summary>
       public void XmlRead(XElement El)
       {
          try
          {
             var schedules = from xs in El.Elements("Schedule")
                             select xs;

             foreach (XElement xs in schedules)
             {
                Schedule S = new Schedule();
                S.XmlRead(xs);
                Add(S);
             }

             // Make string of schedule names
             if (mScheduleList.Count == 0)
                mScheduleText = "";
             else
             {
                mScheduleText = mScheduleList[0].SchName;
                for (int i = 1; i < mScheduleList.Count; i++)
                   mScheduleText = mScheduleText + "|" + mScheduleList[i].SchName;
             }
          }
          catch (fsexFlaresimException fse)
          {
             throw fse;
          }
          catch (System.Exception ex)
          {
             throw new fsexFileException("Unknown error reading Schedules", ex);
          }
       }

       /// <summary>
       /// The first schedule with a given name wins, and a later one with the same SchName is
       /// ignored without notice.
       /// </summary>
       public void Add(Schedule newsch)
       {
          IEnumerable<Schedule> found = mScheduleList.FindAll(delegate (Schedule s) { return s.SchName == newsch.SchName; });
          if (found.Count() == 0)
             mScheduleList.Add(newsch);
       }
    }
}
