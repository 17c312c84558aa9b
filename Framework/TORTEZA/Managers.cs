using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Logger;
using TORTEZA.Reader.Reader2;
using TORTEZA.Writer;

namespace TORTEZA.ReaderManager
{
    /// <summary>
    /// The factory class that a reader plug-in names in the Reader XML.
    /// </summary>
    public interface IReaderFactory
    {
        IReader2 CreateReader(object[] p_objArgs);
    }

    public class ReaderManager
    {
        /// <summary>
        /// Loads the plug-in, creates its factory class and returns the reader that the factory makes from the arguments; null when any of it fails.
        /// </summary>
        public object GetReader(string p_strDll, string p_strClassName, object[] p_objArgs)
        {
            IReaderFactory objFactory = PlugInLoader.CreateFactory(p_strDll, p_strClassName) as IReaderFactory;
            try
            {
                return objFactory == null ? null : objFactory.CreateReader(p_objArgs);
            }
            catch (Exception ex)
            {
                PlugInLoader.m_objLogger.LogError("ReaderManager", "GetReader", ex);
                return null;
            }
        }
    }

    /// <summary>
    /// Finds a plug-in assembly and creates one of its classes.
    /// </summary>
    internal static class PlugInLoader
    {
        internal static readonly ExceptionLogger m_objLogger = new ExceptionLogger("PlugInLoader");

        /// <summary>
        /// Loads the assembly from a path, from a bare file name in the program's folder, or by assembly name,
        /// and creates the class whose name or full name is p_strClassName; null when either can't be had.
        /// </summary>
        internal static object CreateFactory(string p_strDll, string p_strClassName)
        {
            try
            {
                Assembly objAssembly;
                string strLocalPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, p_strDll);
                if (File.Exists(p_strDll))
                    objAssembly = Assembly.LoadFrom(p_strDll);
                else if (File.Exists(strLocalPath))
                    objAssembly = Assembly.LoadFrom(strLocalPath);
                else
                    objAssembly = Assembly.Load(p_strDll);

                Type objType = objAssembly.GetTypes().FirstOrDefault(t => t.Name == p_strClassName || t.FullName == p_strClassName);
                if (objType == null)
                {
                    m_objLogger.LogError("PlugInLoader", "CreateFactory", "Class " + p_strClassName + " not found in " + p_strDll);
                    return null;
                }
                return Activator.CreateInstance(objType, true);
            }
            catch (Exception ex)
            {
                m_objLogger.LogError("PlugInLoader", "CreateFactory", "Can't load " + p_strClassName + " from " + p_strDll, ex);
                return null;
            }
        }
    }
}

namespace TORTEZA.WriterManager
{
    /// <summary>
    /// The factory class that a writer plug-in names in the Writer XML.
    /// </summary>
    public interface IWriterFactory
    {
        IWriter CreateWriter(object[] p_objArgs);
    }

    public class WriterManager
    {
        /// <summary>
        /// Loads the plug-in, creates its factory class and returns the writer that the factory makes from the arguments; null when any of it fails.
        /// </summary>
        public object GetWriter(string p_strDll, string p_strClassName, object[] p_objArgs)
        {
            IWriterFactory objFactory = TORTEZA.ReaderManager.PlugInLoader.CreateFactory(p_strDll, p_strClassName) as IWriterFactory;
            try
            {
                return objFactory == null ? null : objFactory.CreateWriter(p_objArgs);
            }
            catch (Exception ex)
            {
                TORTEZA.ReaderManager.PlugInLoader.m_objLogger.LogError("WriterManager", "GetWriter", ex);
                return null;
            }
        }
    }
}
