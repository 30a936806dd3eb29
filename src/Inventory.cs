using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Keeps the mutagen slots in sync with the player's collected mutagens and rebuilds the equipped
/// list whenever slot contents change.
/// </summary>
public class Inventory : MonoBehaviour, IHasChanged
{
    [SerializeField] Transform slots;
    [SerializeField] Text inventoryText;
    [SerializeField] Transform actualMutagens;
    [SerializeField] Player player;
    [SerializeField] GameObject[] mutagens;
    public Mutagen[] listOfMutagens;
    [SerializeField] Mutagen[] AllAvaibleMutagens;
    public int numbersOfMutagensChanged;
    /// <summary>
    /// Index of the next collected mutagen to place; it only grows, so each collected mutagen is
    /// instantiated once across frames.
    /// </summary>
    int nextMutagen = 0;

    // Start is called before the first frame update
    void Start()
    {
        listOfMutagens = new Mutagen[5];
        HasChanged();
    }

    // Update is called once per frame
    void Update()
    {
        AddMutagens();
    }

    public void AddMutagens()
    {
        // jezeli w ekwipunku gracza nie ma jeszcze mutagenow to je zapelnia.
        foreach (Transform child in actualMutagens)
        {
            var currentMutagen = child.GetComponent<Slot>().item;
            // Only empty slots are filled, so a slot the player emptied by dragging out its
            // mutagen gets refilled on a later frame if collected mutagens remain.
            if (currentMutagen == null && nextMutagen < player.gameManager.mutagenScript.numberOfMutagens)
            {
                if (player.gameManager.mutagenScript.mutagens[nextMutagen].MutagenName == "Blue Mutagen")
                {
                    // Prefab order is fixed: mutagens[0] blue, [1] green, [2] red; a name matching
                    // none still advances nextMutagen and that mutagen is skipped.
                    GameObject mutagen = Instantiate(mutagens[0], new Vector3(0, 0, 0), transform.rotation);
                    mutagen.transform.parent = child.GetComponent<Slot>().transform;
                }

                if (player.gameManager.mutagenScript.mutagens[nextMutagen].MutagenName == "Green Mutagen")
                {
                    GameObject mutagen = Instantiate(mutagens[1], new Vector3(0, 0, 0), transform.rotation);
                    mutagen.transform.parent = child.GetComponent<Slot>().transform;
                }
                if (player.gameManager.mutagenScript.mutagens[nextMutagen].MutagenName == "Red Mutagen")
                {
                    GameObject mutagen = Instantiate(mutagens[2], new Vector3(0, 0, 0), transform.rotation);
                    mutagen.transform.parent = child.GetComponent<Slot>().transform;
                }
                nextMutagen++;
            }
        }
    }

    /// <summary>
    /// Rebuilds listOfMutagens and the slot text from scratch; entries past the new count keep
    /// stale values, so readers should stop at numbersOfMutagensChanged.
    /// </summary>
    public void HasChanged() // metoda sprawdza czy zmieniłesz coś w item slotach
    {

        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(" - ");
        // This counter only numbers occupied equip slots.
        int i = 0;
        foreach (Transform child in slots) // wyciaga itemy z itemslotow i je wyswietla
        {
            var currentChild = child.GetComponent<Slot>().item;
            if (currentChild)
            {
                // Matching relies on Unity's "(Clone)" suffix on instantiated prefab names, so
                // renaming a prefab breaks the mapping.
                if (currentChild.name == "BlueMutagen(Clone)")
                {
                    listOfMutagens[i] = AllAvaibleMutagens[0];
                }
                if (currentChild.name == "GreenMutagen(Clone)")
                {
                    listOfMutagens[i] = AllAvaibleMutagens[1];
                }
                if (currentChild.name == "RedMutagen(Clone)")
                {
                    listOfMutagens[i] = AllAvaibleMutagens[2];
                }
                builder.Append(currentChild.name);
                builder.Append(" - ");
                // More than five occupied slots would overflow listOfMutagens, which holds five.
                i++;
            }
        }
        // Example: " - BlueMutagen(Clone) - " is shown as " - BlueMutagen - ".
        builder.Replace("(Clone)", string.Empty);
        inventoryText.text = builder.ToString();
        numbersOfMutagensChanged = i;

    }


}
