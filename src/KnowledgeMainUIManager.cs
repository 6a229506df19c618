/*
 * Swaps the left knowledge menu for a chosen panel. The menu is always hidden first, then the
 * panel that matches the enum value is shown; knowledgeNotice is the only value handled.
 */
using UnityEngine;

public class KnowledgeMainUIManager : MonoBehaviour
{
    public GameObject knowledgeLeft;
    public GameObject knowledgeNotice;

    public void ShowKnowledgePlane(KnowledgePanel knowledgePanel)
    {
        knowledgeLeft.SetActive(false);
        switch (knowledgePanel)
        {
            case KnowledgePanel.knowledgeNotice:
                knowledgeNotice.SetActive(true);
                break;
        }
    }

    public enum KnowledgePanel
    {
        knowledgeNotice
    }

}
