/*
 * Static logging hooks whose bodies are empty, so every call does nothing.
 */
using UnityEngine;

#pragma warning disable

public static class ConsoleProDebug {


	public static void Clear () {
	}


	public static void LogToFilter (string inLog, string inFilterName) {
	}


	public static void Watch (string inName, string inValue) {
	}

}
