using System;
using System.IO;
using System.Reflection;

namespace MivoTor.AutomatedTask
{ /// <summary>
  /// Helper class defines an AppDomain - Remote loadable object.
  /// This allows types to be passed via <see cref="LoadFrom(string)"/>, and "marshalled" by reference (<see cref="MarshalByRefObject"/>)
  ///  to and from - the local and remote <see cref="AppDomain"/>s
  /// That is, it allows us to create a new <see cref="AppDomain"/>,
  /// and invoke method calls on objects in that new <see cref="AppDomain"/> without an error being thrown.
  /// </summary>
    public class SimpleAssemblyLoader : MarshalByRefObject
    {
        public void Load(byte[] byteArray)
        {
            // The assembly loads into the AppDomain this object lives in, which is the remote one
            // when called through a proxy.
            Assembly.Load(byteArray);
        }
        public void LoadFrom(string path)
        {
            // Checking first turns a null or missing path into a plain argument error.
            ValidatePath(path);
            Assembly.LoadFrom(path);
        }

        private void ValidatePath(string path)
        {
            if (path == null)
                throw new ArgumentNullException("path");
            if (!File.Exists(path))
                throw new ArgumentException(string.Format("path \"{0}\" does not exist", path));
        }

    }
}
