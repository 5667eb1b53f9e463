// Stand-in: the evaluation board's command-server client. The real client talks to a server on the
// board; this one opens no socket and acts on a simulated board kept in memory (SimulatedBoard).
using System;

namespace AdiCmdServerClient
{
    public class AdiCommandServerClient
    {
        public SimulatedBoard Board { get; private set; }

        public bool IsConnected
        {
            get { return Board != null; }
        }

        /// <summary>
        /// Attaches to the board at this address. Clients of one address share one board, so a script
        /// sees what the program set.
        /// </summary>
        public void Connect(string ipAddress, int port)
        {
            Board = SimulatedBoard.At(ipAddress, port);
        }

        public void Disconnect()
        {
            Board = null;
        }

        public string Version()
        {
            return Connected().ServerVersion;
        }

        private SimulatedBoard Connected()
        {
            if (Board == null)
            {
                throw new InvalidOperationException("Not connected to the board");
            }
            return Board;
        }
    }
}
