/*
 * Keeps a global static table of named values and notifies subscribed writers whenever a name is
 * set. Registering adds the writer to a per-name set and refreshes it at once. setVar stores the
 * value first, so each writer reads the new value when it is called.
 */
using UnityEngine;
using System.Collections.Generic;
public class VarStore{

    private static Dictionary<string,object> vars = new Dictionary<string,object>();
    private static Dictionary<string, HashSet<iWriter>> listeners = new Dictionary<string, HashSet<iWriter>>();

    public static object getVar(string varName)
    {
        // Unset names and names set to null both yield null.
        if(vars.ContainsKey(varName))
        {
            return vars[varName];
        }
        return null;
    }
    public static void setVar(string varName, object val)
    {
        vars[varName] = val;
        if (!listeners.ContainsKey(varName)) return;
        HashSet<iWriter> writers = listeners[varName];
        foreach (iWriter writer in writers)
        {
            writer.onVariableUpdate();
        }
    }

    public static void registerListenner(string varName, iWriter writer)
    {
        HashSet<iWriter> writers;
        if (!listeners.ContainsKey(varName))
        {
           writers = new HashSet<iWriter>();
           listeners[varName] = writers;
        }
        writers = listeners[varName];
        // The HashSet makes a repeated registration a no-op, though the writer is still refreshed.
        writers.Add(writer);
        writer.onVariableUpdate();
        
    }
    public static void unRegisterListenner(string varName, iWriter writer)
    {
        if(!listeners.ContainsKey(varName))
        {
           return;
        }
        HashSet<iWriter> writers = listeners[varName];
        if(writers.Contains(writer))
        {
            writers.Remove(writer);
        }
    }

    
   
}
