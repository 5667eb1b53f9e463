/*
 * Reads AGC control definitions from the read-only SQLite file Talise.db under the data directory.
 * Each static query opens and disposes its own connection. The instance GetDllName overload
 * instead uses one shared connection, which openConnection must open first and closeConnection
 * closes. Query failures are logged and swallowed, so callers get null or the table built so far
 * instead of an exception.
 */
using System;
using System.Data;
using System.Data.SQLite;
using Analog.Generic;
using Analog.Views;
using System.Drawing;

using TaliseApiCommands;

namespace Analog.Views
{
    internal class AGC_DAL
    {
        /// <summary>
        /// System.Data.SQLite replaces |DataDirectory| with the data directory when the connection
        /// opens, and Read Only=True keeps this code from writing to the file.
        /// </summary>
        const string sqlConnectionString = @"Data Source=|DataDirectory|\Talise.db;Version = 3;Read Only=True;";
        private Api apiCalls = Api.Instance;
        /// <summary>
        /// Set only by openConnection, so it is null until then.
        /// </summary>
        private SQLiteConnection sqlConn = null;


        /// <summary>
        /// Mode and level choose one of six flag columns, and rows come back in DispOrder. Basic
        /// returns rows whose flag is 1. Advanced returns rows whose flag is above 0 and adds
        /// bgColor and Enabled: a flag of 1 gives White and True, while a flag of 2 gives LightGray
        /// and False.
        /// </summary>
        static public DataTable SelectData(AGC.AgcMode mode, AGC.AgcLevel level)
        {
            string selectQuery = null;
            if (level == AGC.AgcLevel.Basic)
            {
                string modeDC = "BasicManual";
                if (mode == AGC.AgcMode.Peak)
                    modeDC = "BasicPeak";
                else if (mode == AGC.AgcMode.Power)
                    modeDC = "BasicPower";
                // The bracketed column name is built only from the fixed strings above, never from
                // caller text.
                selectQuery = "select DisplayName, CtrlType, CtrlValue, Min, Max, CtrlDecPL from AGC where [" + modeDC + "] = 1  order by [DispOrder]";
            }
            else
            {
                string modeDC = "AdvancedManual";
                if (mode == AGC.AgcMode.Peak)
                    modeDC = "AdvancedPeak";
                else if (mode == AGC.AgcMode.Power)
                    modeDC = "AdvancedPower";
                // Concatenating true and false inserts the strings True and False.
                selectQuery = "select DisplayName, CtrlType, CtrlValue, Min, Max, CtrlDecPL, case when " + modeDC + " = 1 then '" + Color.White.Name + "' else '" + Color.LightGray.Name +
                    "' end as bgColor , case when "+ modeDC+" = 1 then '"+ true+ "' else '"+false+ "' end as Enabled from AGC where [" + modeDC + "] > 0 order by [DispOrder]";
            }

            return getData(selectQuery);
        }

        /// <summary>
        /// Returns the help text for one display name and expects at least one matching row,
        /// because Rows[0] throws on an empty result. A null name is sent as an empty string.
        /// </summary>
        static public string GetHelp(string rowName)
        {
            string selectQuery = "select HelpText from AGC where [DisPlayName] = @rowName";
            DataTable data = getData(selectQuery, new SQLiteParameter("@rowName", rowName ?? string.Empty));
            return data.Rows[0][0].ToString();
        }

        /// <summary>
        /// Every row's value and DllAccess, unfiltered and in no set order.
        /// </summary>
        static public DataTable GetValues()
        {
            string selectQuery = "select CtrlValue,DllAccess from AGC";
            return getData(selectQuery);
        }

        static public string GetImage(string rowName)
        {
            string selectQuery = "select Image from AGC where [DisPlayName] = @rowName";
            DataTable data = getData(selectQuery, new SQLiteParameter("@rowName", rowName ?? string.Empty));
            return data.Rows[0][0].ToString();
        }
        static public string GetDllName(string rowName)
        {
            string selectQuery = "select DllAccess from AGC where [DisPlayName] = @rowName";
            DataTable data = getData(selectQuery, new SQLiteParameter("@rowName", rowName ?? string.Empty));
            return data.Rows[0][0].ToString();
        }

        /// <summary>
        /// The first argument is not read. It lets this instance overload, which queries through
        /// the connection opened by openConnection, exist beside the static GetDllName.
        /// </summary>
        public string GetDllName(AGC_DAL noUse, string rowName)
        {
            string selectQuery = "select DllAccess from AGC where [DisPlayName] = @rowName";
            DataTable data = getData(sqlConn, selectQuery, new SQLiteParameter("@rowName", rowName ?? string.Empty));
            return data.Rows[0][0].ToString();
        }


        public void openConnection()
        {
            sqlConn = new SQLiteConnection(sqlConnectionString);
            sqlConn.Open();
        }
        /// <summary>
        /// Runs the query on the shared sqlConn, which must already be open. On failure it logs and
        /// returns the table built so far.
        /// </summary>
        private DataTable getData(SQLiteConnection conn, string sqlSelect, params SQLiteParameter[] parameters)
        {
            DataTable retData = null;
            try
            {
                retData = new DataTable();
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(sqlSelect, sqlConn))
                {
                    adapter.SelectCommand.Parameters.AddRange(parameters);
                    adapter.Fill(retData);
                }
            }
            catch (Exception ex)
            {
                apiCalls.API_LogGUIException(ex);
            }
            return retData;
        }

        /// <summary>
        /// Must follow openConnection, because sqlConn is null before that.
        /// </summary>
        public void closeConnection()
        {
            sqlConn.Close();
        }

        /// <summary>
        /// Opens and disposes a connection for each call. It returns null if opening fails, and the
        /// new table, possibly empty, if the fill fails.
        /// </summary>
        static private DataTable getData(string sqlSelect, params SQLiteParameter[] parameters)
        {
            DataTable retData = null;
            try
            {
                using (SQLiteConnection sqlConn = new SQLiteConnection(sqlConnectionString))
                {
                    sqlConn.Open();

                    retData = new DataTable();
                    using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(sqlSelect, sqlConn))
                    {
                        adapter.SelectCommand.Parameters.AddRange(parameters);
                        adapter.Fill(retData);
                    }
                }
            }
            catch (Exception ex)
            {
                TaliseApiCommands.Api.Instance.API_LogGUIException(ex);
            }

            return retData;
        }


    }
}
