/*
 * Keeps a log of help lines that only grows. DeleteRandomHelp blanks one entry that is not yet
 * deleted by replacing its text, so the log never shrinks and the indices stay stable. CompString
 * holds one entry's text and its deleted flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class Computer : InteractableObject
{
    [SerializeField] RecipesBook book;

    private List<CompString> helps = new List<CompString>();

    public void AddNewHelp(List<string> newHelps)
    {
        foreach (string st in newHelps)
        {
            helps.Add(new CompString(st));
        }
    }

    public void DeleteRandomHelp()
    {
        // Exists ensures at least one undeleted entry remains, so the retry loop ends. Each
        // attempt picks an index from 0 to Count minus 1 and retries on deleted entries.
        if (helps.Count > 0 && helps.Exists(h => !h.IsDelete()))
        {
            bool goToBreak = false;
            while(goToBreak == false)
            {
                int index = Random.Range(0, helps.Count);
                if (!helps[index].IsDelete())
                {
                    helps[index].DeleteString();
                    goToBreak = true;
                }
                
            }
            
        }
    }

    public List<CompString> GetHelps()
    {
        return helps;
    }
}

public class CompString
{
    private string compString;
    private bool isDelete;

    public CompString (string _compString)
    {
        this.compString = _compString;
        this.isDelete = false;
    }

    public void DeleteString()
    {
        // Replaces the text with a fixed placeholder. The flag stops the same entry from being
        // picked again.
        compString = "Строка удалена";
        isDelete = true;
    }

    public void ChangeString(string newString)
    {
        compString = newString;
    }

    public bool IsDelete()
    {
        return isDelete;
    }

    public string GetString()
    {
        return compString;
    }
}
