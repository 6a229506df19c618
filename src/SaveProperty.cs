/*
 * An abstract base that requires subclasses to supply Save and Read.
 */
using UnityEngine;

[System.Serializable]
public abstract class SaveProperty
{
  abstract protected void Save();  
  abstract protected void Read();  
}
