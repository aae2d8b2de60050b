using lanlaZa.Model.eRTLS;
using Ertls;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace lanlaZa.Tools.Serialization.eRTLS
{
    /// <summary>
    /// Provide static methods for serializing ERTLS nodes from a list of nodes into csv format
    /// and de-serializing csv string into a node.
    /// </summary>
    public class ErtlsCsv
    {
        /// <summary>
        /// Column separator in CSV files.
        /// </summary>
        public static char Separator { get; set; } = ';';

        /// <summary>
        /// Get the column names of CSV files.
        /// </summary>
        public static string Header => $"Node Address{Separator}Local Name{Separator}Type{Separator}" +
            $"Technology{Separator}Host Name{Separator}X{Separator}Y{Separator}Z{Separator}Floor{Separator}NetworkId{Separator}IsEnabled";

        /// <summary>
        /// Get the number of columns in CSV files.
        /// </summary>
        private static int ColNumber { get { return Header.Split(Separator).Length; } }

        /// <summary>
        /// Check whether the given file contains eRTLS nodes in CSV format.
        /// It checks whether the file contains enough lines and each line contains the right number of columns.
        /// It also checks that no duplicate MAC address or BLE tag is found.
        /// </summary>
        /// <param name="filePath">the path of CSV file to check</param>
        /// <returns>empty string if the file format is correct, an error explanation otherwise</returns>
        public static string Validate(string filePath)
        {
            try
            {
                if (!File.Exists(filePath))
                {
                    return "File does not exists";
                }

                string[] lines = File.ReadAllLines(filePath);
                // The file needs a header line plus at least one node line.
                if (lines.Length < 2)
                {
                    return "Empty file";
                }

                List<string> bleTags = new List<string>();
                List<string> synovioNodes = new List<string>();
                List<string> blue51Nodes = new List<string>();
                // i starts at 1 so messages give one-based line numbers. The header line also goes
                // through the column-count check.
                for (int i = 1; i <= lines.Length; ++i)
                {
                    string[] cols = lines[i - 1].Split(Separator);
                    if (cols.Length != ColNumber)
                        return $"Line {i}: incorrect number of columns ({cols.Length} instead of {ColNumber})";

                    // Rows whose technology column does not parse as ErtlsTech skip the duplicate
                    // checks.
                    if (Enum.TryParse(cols[3], out ErtlsTech techno))
                    {
                        if (techno == ErtlsTech.Bluetooth)
                        {
                            // Bluetooth nodes must be unique by address alone, whatever their
                            // network.
                            if (bleTags.Contains(cols[0]))
                                return $"Line {i}: duplicate Bluetooth node (id = {cols[0]})";
                            else
                                bleTags.Add(cols[0]);
                        }
                        else if (techno == ErtlsTech.Synovio)
                        {
                            // Synovio nodes must be unique within a network. The key is "networkId
                            // - address", for example "12 - 0A1B", so one address may appear on
                            // different networks.
                            if (synovioNodes.Contains(cols[9] + " - " + cols[0]))
                                return $"Line {i}: duplicate Synovio node (node address = {cols[0]}, network Id = {cols[9]})";
                            else
                                synovioNodes.Add(cols[9] + " - " + cols[0]);
                        }
                        else if (techno == ErtlsTech.Bluetooth51)
                        {
                            // Bluetooth51 nodes use the same per-network key rule.
                            if (blue51Nodes.Contains(cols[9] + " - " + cols[0]))
                                return $"Line {i}: duplicate bluetooth51 node (node address = {cols[0]}, network Id = {cols[9]})";
                            else
                                blue51Nodes.Add(cols[9] + " - " + cols[0]);
                        }
                    }
                }
                return string.Empty;
            }
            catch (Exception e)
            {
                // I/O and parsing exceptions come back as a message and are not thrown.
                return $"Unknown error: {e.Message}";
            }
        }

        /// <summary>
        /// Serialize eRTLS node into CSV.
        /// </summary>
        /// <param name="node">the node to write in the CSV file</param>
        /// <returns>a string containing node information, separated by <see cref="Separator"/></returns>
        public static string WriteLine(ErtlsNode node)
        {
            // Column order must match Header and the indexes in TryParseLine. Values are written
            // unescaped, so a value that contains the separator shifts the columns on read-back.
            // Coordinates use the current culture's number format on both write and read.
            string line = $"{node.Id}{Separator}{node.LocalName}{Separator}{node.NodeType}{Separator}" +
                $"{node.Technology}{Separator}{node.HostName}{Separator}{node.PosX}{Separator}{node.PosY}{Separator}" +
                $"{node.PosZ}{Separator}{node.FloorName}{Separator}{node.NetworkId}{Separator}{node.IsEnabled}";
            return line;
        }

        /// <summary>
        /// De-serialize a CSV line into a node.
        /// </summary>
        /// <param name="line">a line from a CSV file containing node information</param>
        /// <param name="node">the resulting node. An empty node if there is a parsing error</param>
        /// <returns>true if there is no parsing error, false otherwise</returns>
        public static bool TryParseLine(string line, out ErtlsNode node)
        {
            try
            {
                string[] cols = line.Split(Separator);
                // Unparsable fields fall back to defaults: Empty type, Bluetooth technology, zero
                // coordinates, network 0, enabled. Only a null line, or one with fewer than eleven
                // columns, throws and yields false.
                node = new ErtlsNode()
                {
                    Id = cols[0],
                    LocalName = cols[1],
                    NodeType = Enum.TryParse(cols[2], out ErtlsNodeType type) ? type : ErtlsNodeType.Empty,
                    Technology = Enum.TryParse(cols[3], out ErtlsTech techno) ? techno : ErtlsTech.Bluetooth,
                    HostName = cols[4],
                    PosX = double.TryParse(cols[5], out double x) ? x : 0,
                    PosY = double.TryParse(cols[6], out double y) ? y : 0,
                    PosZ = double.TryParse(cols[7], out double z) ? z : 0,
                    FloorName = cols[8],
                    NetworkId = uint.TryParse(cols[9], out uint n) ? (uint)n : 0,
                    IsEnabled = bool.TryParse(cols[10], out bool e) ? e : true
                };

                return true;
            }
            catch
            {
                // On failure callers get a default node, never null.
                node = new ErtlsNode();
                return false;
            }
        }
    }
}
