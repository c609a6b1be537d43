/*
 * Describes one module as a JSON-serializable record of name, version, directory and enabled flag,
 * and treats two modules as equal by name and version code alone.
 */
using System;
using Calabash.Tools.Model.Serialize;

namespace Lanlerix.Monitor.UC.Model
{
    class ModuleCell : JsonSerialize
    {
        public string Name { get; set; }
        public Version Version { get; set; }
        public string Directory { get; set; }
        public bool IsEnable { get; set; }

        internal ModuleCell()
        {
            Name = "";
            Version = new Version();
            Directory = "";
            IsEnable = false;
        }

        /// <summary>
        /// Hashes the text Name|Version.Code, so Name "core" with code 3 hashes "core|3";
        /// Directory, IsEnable and the other Version fields play no part.
        /// </summary>
        public override int GetHashCode()
        {
            return string.Format("{0}|{1}", Name, this.Version.Code).GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (this.GetType() != obj.GetType())
            {
                return false;
            }
            return (obj as ModuleCell).GetHashCode() == this.GetHashCode();
        }
    }
}
