// Stand-in: the state of an evaluation board, simulated in memory. The board is a device and is not
// rebuilt; this keeps what the client's calls set so that reads return it.
using System.Collections.Generic;

namespace AdiCmdServerClient
{
    public class SimulatedBoard
    {
        private static readonly Dictionary<string, SimulatedBoard> boards = new Dictionary<string, SimulatedBoard>();

        public string Address { get; private set; }
        public string ServerVersion { get; private set; }

        private SimulatedBoard(string address)
        {
            Address = address;
            ServerVersion = "Simulated command server 1.0 at " + address;
        }

        public static SimulatedBoard At(string ipAddress, int port)
        {
            string key = ipAddress + ":" + port;
            lock (boards)
            {
                SimulatedBoard board;
                if (!boards.TryGetValue(key, out board))
                {
                    board = new SimulatedBoard(key);
                    boards[key] = board;
                }
                return board;
            }
        }
    }
}
