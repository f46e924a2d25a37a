/*
 * Declares an initialisation call and a string identifier getter for implementing content objects.
 */
using UnityEngine;

public interface IConfigContent{
	void init();
	string getID();
}
