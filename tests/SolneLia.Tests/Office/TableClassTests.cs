/*
 * Finds, by reflection over the assembly that holds SolneLia.Office.Connection, each public type
 * with an InsertData method and a GetData(int) method, and runs one test case per type. Each
 * writable property whose name lacks the pk_ prefix gets a value derived from its type and a round
 * number. Round 0 is inserted and read back, round 1 is written with UpdateData, and the row is
 * then deleted. Everything runs inside a FakeRequest because InsertData reads some columns from
 * the current request and session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NUnit.Framework;

namespace SolneLia.Tests.Office
{
    /// <summary>
    /// Every table class of the data library inserts a row, loads it back, updates it and
    /// deletes it through SqlClient and the database (the test deletes it where the class cannot).
    /// </summary>
    public class TableClassTests
    {
        // Columns that InsertData takes from the current request instead of the object.
        static readonly string[] FromRequest = { "Attendance.List.IPAddress", "Attendance.List.Browser", "Attendance.List.SessionID", "Epidemic.List.IPAddress", "Epidemic.List.Token" };

        /// <summary>
        /// Types are chosen by the names of their public methods, not by a base type; sorting by
        /// full name keeps the order of the test cases stable.
        /// </summary>
        static IEnumerable<Type> TableClasses()
        {
            return typeof(SolneLia.Office.Connection).Assembly.GetTypes()
                .Where(t => t.GetMethod("InsertData") != null && t.GetMethod("GetData", new[] { typeof(int) }) != null)
                .OrderBy(t => t.FullName);
        }

        /// <summary>
        /// Date columns are string properties, recognized only by these names, and are compared
        /// after both sides are reformatted through DateTime.
        /// </summary>
        static bool IsDate(PropertyInfo p)
        {
            return p.PropertyType == typeof(string) && (p.Name.Contains("Date") || p.Name.Contains("Time") || p.Name == "Birthday" || p.Name == "LastLogin" || p.Name == "LastReply" || p.Name == "NextFollow");
        }

        static object Value(PropertyInfo p, int round)
        {
            // Round 0 gives day 2 and round 1 gives day 3 of the same month, written with the
            // current culture's format.
            if (IsDate(p)) return new DateTime(2024, 1, 2 + round, 3, 4, 5).ToString();
            if (p.PropertyType == typeof(string)) return round == 0 ? "a" : "b";
            if (p.PropertyType == typeof(int)) return 7 + round;
            if (p.PropertyType == typeof(decimal)) return 1.5m + round;
            // Any other property type is treated as bool: true in round 0 and false in round 1.
            return round == 0;
        }

        static IEnumerable<PropertyInfo> Columns(Type t)
        {
            // Key properties are skipped because their values come from the database and are not
            // set by the test.
            return t.GetProperties().Where(p => p.CanWrite && !p.Name.StartsWith("pk_"));
        }

        static object Fill(Type t, int round)
        {
            object row = Activator.CreateInstance(t);
            foreach (PropertyInfo p in Columns(t)) p.SetValue(row, Value(p, round));
            return row;
        }

        static void AssertLoaded(Type t, object row, int round)
        {
            foreach (PropertyInfo p in Columns(t))
            {
                // Substring(16) removes the 16-character "SolneLia.Office." prefix, so for example
                // SolneLia.Office.Epidemic.List becomes Epidemic.List. The columns listed in
                // FromRequest are skipped only after the insert.
                if (round == 0 && FromRequest.Contains(t.FullName.Substring(16) + "." + p.Name)) continue;
                object loaded = p.GetValue(row);
                // Parses the date text that was loaded back and writes it in the same format that
                // Value produces, so that only the date and time are compared, not the text
                // format.
                if (IsDate(p)) loaded = DateTime.Parse((string)loaded).ToString();
                Assert.AreEqual(Value(p, round), loaded, t.FullName + "." + p.Name);
            }
        }

        [TestCaseSource("TableClasses")]
        public void RowRoundTrip(Type t)
        {
            using (new FakeRequest())
            {
                // InsertData returns the new key, which must be positive.
                int id = (int)t.GetMethod("InsertData").Invoke(Fill(t, 0), null);
                Assert.Greater(id, 0, "insert");
                object loaded = Activator.CreateInstance(t);
                t.GetMethod("GetData", new[] { typeof(int) }).Invoke(loaded, new object[] { id });
                AssertLoaded(t, loaded, 0);

                MethodInfo update = t.GetMethod("UpdateData");
                if (update != null)
                {
                    // The round-1 object carries the new values, and the key passed as an argument
                    // picks the row to update.
                    update.Invoke(Fill(t, 1), new object[] { id });
                    loaded = Activator.CreateInstance(t);
                    t.GetMethod("GetData", new[] { typeof(int) }).Invoke(loaded, new object[] { id });
                    AssertLoaded(t, loaded, 1);
                }

                MethodInfo delete = t.GetMethod("DeleteData");
                if (delete != null)
                {
                    delete.Invoke(Activator.CreateInstance(t), new object[] { id });
                    loaded = Activator.CreateInstance(t);
                    t.GetMethod("GetData", new[] { typeof(int) }).Invoke(loaded, new object[] { id });
                    // After the delete, GetData finds no row and the key property of the fresh
                    // object stays 0.
                    Assert.AreEqual(0, t.GetProperties().First(p => p.Name.StartsWith("pk_")).GetValue(loaded), "delete");
                }
                else
                {
                    // Builds the table name from the type name, so Epidemic.List becomes
                    // Epidemic_List, and uses the type's first pk_ property as the key column.
                    SolneLia.Office.Sql.SqlQuery("delete from " + t.FullName.Substring(16).Replace('.', '_') + " where " + t.GetProperties().First(p => p.Name.StartsWith("pk_")).Name + "=" + id);
                }
            }
        }
    }
}
