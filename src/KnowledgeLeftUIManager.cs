/*
 * Reuses MainUIManager's staggered slide-in of child buttons without changes.
 */
using UnityEngine;

public class KnowledgeLeftUIManager : MainUIManager
{
}
