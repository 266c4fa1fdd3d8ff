/*
 * Treats its child objects as tutorial pages. OnEnable reads the "Tutorial" flag: when it is done,
 * it re-enables m_DisabledObjects and hides itself; otherwise it hides those objects.
 * UpdateTutorial shows the next page, and after the last page it restores those objects, stores
 * the flag and reports the achievement.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour {

    /// <summary>
    /// Index of the page that should be visible. It starts at 0, and UpdateTutorial and
    /// PreviousTutorial hide and show pages relative to it.
    /// </summary>
    int m_CurrentTutorial;
    private static TutorialManager _instance;
    [SerializeField]
    GameObject[] m_DisabledObjects;
    List<GameObject> m_TutorialList = new List<GameObject>();

    public static TutorialManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TutorialManager>();
            }
            return _instance;
        }
    }

    void OnEnable () {
        if(PlayerPrefs.GetInt("Tutorial") == 1)
        {
            for (int i = 0; i < m_DisabledObjects.Length; i++)
            {
                m_DisabledObjects[i].SetActive(true);
            }
            gameObject.SetActive(false);
        }
        else
        {
            for (int i = 0; i < m_DisabledObjects.Length; i++)
            {
                m_DisabledObjects[i].SetActive(false);
            }
            gameObject.SetActive(true);
        }

    }

    private void Awake()
    {
        // Collects only direct children, in hierarchy order, which sets the page order.
        foreach (Transform tutorial in transform)
        {
            m_TutorialList.Add(tutorial.gameObject);
        } 
    }

    public void UpdateTutorial()
    {
        m_CurrentTutorial++;

        // With 4 pages, the call that raises the index to 4 ends the tutorial instead of showing a
        // page.
        if(m_CurrentTutorial >= m_TutorialList.Count)
        {
            for (int i = 0; i < m_DisabledObjects.Length; i++)
            {
                m_DisabledObjects[i].SetActive(true);
            }
            gameObject.SetActive(false);
            PlayerPrefs.SetInt("Tutorial", 1);
            GPGSManager.Instance.TutorialCompleted();
        }
        else
        {
            m_TutorialList[m_CurrentTutorial - 1].SetActive(false);
            m_TutorialList[m_CurrentTutorial].SetActive(true);
        }
        
    }

    /// <summary>
    /// Steps back one page, hiding the page after the new index and showing the new index; there is
    /// no lower-bound check here.
    /// </summary>
    public void PreviousTutorial()
    {
        m_CurrentTutorial--;
        m_TutorialList[m_CurrentTutorial + 1].SetActive(false);
        m_TutorialList[m_CurrentTutorial].SetActive(true);
    }
}
