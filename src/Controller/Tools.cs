/*
 * Static helpers shared by the controllers for XML lookup, date strings and dictionary merging.
 * findElementByName and findElement search direct children by element name and child values, which
 * is how table classes locate records from their key sets. getElementValue reads one child and
 * returns an empty string when it is absent. The date helpers test slash or ISO layouts against
 * calendar limits, and MergeLeft and MergeStringDictionary combine key-value sets where later
 * entries win.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;

namespace WelroTro.Controller
{
    public static class Tools
    {


        /// <summary>
        /// Only 25-character values in the layout yyyy-MM-ddTHH:mm:ss+hh:mm are reformatted, and
        /// any other length is returned unchanged. The slash form reorders the first ten characters
        /// to dd/MM/yyyy, while the other form keeps yyyy-MM-dd.
        /// </summary>
        public static string formatDate(string date, bool shouldSlashFormat = true)
        {
            if (date.Length != 25) return date;
            if (shouldSlashFormat)
                return date.Substring(8, 2) + "/" + date.Substring(5, 2) + "/" + date.Substring(0, 4);
            else
                return date.Substring(0, 10);
        }


        /// <summary>
        /// main is changed in place and returned. The children of second already have a parent, so
        /// LINQ to XML adds copies and second keeps its own.
        /// </summary>
        public static XElement mergeXML(XElement main, XElement second)
        {
            main.Add(second.Elements());
            return main;
        }


        public static string getElementValue(XElement element, string name)
        {
            if (element.Element(name) == null) return "";
            return element.Element(name).Value;
        }

        public static XElement findElementByName(XElement list, string name)
        {
            return findElement(list, new Dictionary<string, string>()
            {
                {"Name" , name}
            });
        }

        /// <summary>
        /// Returns the first direct child that matches every key: "Name" is compared with the
        /// element name, and each other key with the value of the child of that name. A missing
        /// child or any differing value rejects the element. An empty key set returns null at once,
        /// and a set holding only "Name" matches by name alone.
        /// </summary>
        public static XElement findElement(XElement list, Dictionary<string, string> primaryKeys)
        {
            if (primaryKeys.Count <= 0) return null;
            bool foundElement;
            XElement elPrimaryKey;
            foreach (XElement element in list.Elements())
            {
                foundElement = true;
                if (primaryKeys.ContainsKey("Name") && element.Name != primaryKeys["Name"]) continue;
                foreach (string key in primaryKeys.Keys)
                {
                    if (key == "Name") continue;
                    elPrimaryKey = element.Element(key);
                    if (elPrimaryKey == null)
                    {
                        foundElement = false;
                        break;
                    }
                    if (elPrimaryKey.Value != primaryKeys[key])
                    {
                        foundElement = false;
                        break;
                    }
                }
                if (foundElement) return element;
            }
            return null;
        }

        /// <summary>
        /// True when the text parses as a date whose month or day lies outside the calendar, such
        /// as month 13 or day 31 in month 4. Short or unparseable input gives false.
        /// </summary>
        public static bool isDateEtrangere(string date)
        {

            if (date.Length < 10) return false;

            int year = 0;
            int month = 0;
            int day = 0;

            // Reads dd/MM/yyyy positions first. In a yyyy-MM-dd value the year slice spans a dash,
            // so Convert.ToInt32 throws and the second layout is tried.
            try
            {
                year = Convert.ToInt32(date.Substring(6, 4));
                month = Convert.ToInt32(date.Substring(3, 2));
                day = Convert.ToInt32(date.Substring(0, 2));
            }
            catch (Exception)
            {
                try
                {
                    year = Convert.ToInt32(date.Substring(0, 4));
                    month = Convert.ToInt32(date.Substring(5, 2));
                    day = Convert.ToInt32(date.Substring(8, 2));
                }
                catch (Exception)
                {
                    return false;
                }
            }

            // Month 0 gets a maximum of 0 days, so any positive day counts as out of range.
            if (month > 12) return true;
            if (day > GetMaxDayInMonth(month, year)) return true;
            return false;
        }

        /// <summary>
        /// Gregorian rule: a year divisible by 4 is a leap year, except century years, which must
        /// also be divisible by 400.
        /// </summary>
        public static bool IsBissextile(int year)
        {
            if ((year % 4) == 0)
            {
                if ((year % 100) != 0)
                    return true;
                else
                {
                    if ((year % 400) == 0)
                        return true;
                    else
                        return false;
                }
            }
            return false;
        }

        public static int GetMaxDayInMonth(int month, int year)
        {
            switch (month)
            {
                case 1: return 31;
                case 2: return IsBissextile(year) ? 29 : 28;
                case 3: return 31;
                case 4: return 30;
                case 5: return 31;
                case 6: return 30;
                case 7: return 31;
                case 8: return 31;
                case 9: return 30;
                case 10: return 31;
                case 11: return 30;
                case 12: return 31;
                // A month outside 1 to 12 has a maximum of 0.
                default: return 0;
            }
        }


        /// <summary>
        /// Copies me and then each of others into a new T, so the inputs are untouched and a
        /// repeated key takes the value from the later dictionary.
        /// </summary>
        public static T MergeLeft<T, K, V>(this T me, params IDictionary<K, V>[] others) where T : IDictionary<K, V>, new() 
        {
            T newMap = new T();

            foreach (IDictionary<K, V> src in new List<IDictionary<K, V>> { me }.Concat(others))
                foreach (KeyValuePair<K, V> p in src)
                    newMap[p.Key] = p.Value;
            return newMap;
        }

        public static Dictionary<string, string> MergeStringDictionary(Dictionary<string, string> dic1, Dictionary<string, string> dic2)
        {
            // Values from dic2 override dic1 on shared keys.
            return dic1.MergeLeft(dic2);
        }
    }
}
