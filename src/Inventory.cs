/*
 * Holds the player's rupee, key, bomb and life counts as plain integers. Callers change a count by
 * adding a signed amount and read it back with a getter. No bound is applied, so counts can go
 * negative or above any maximum.
 */
using UnityEngine;

public class Inventory : MonoBehaviour
{
    int rupee_count = 0;
    int key_count = 0;
    int bomb_count = 0;
    /// <summary>
    /// Life starts at six. Health subtracts one per hit and treats zero or less as death.
    /// </summary>
    int life_count = 6;//full health

    public void add_Rupee(int num_rupees)
    {
        rupee_count += num_rupees;
    }

    public int return_Rupees()
    {
        return rupee_count;
    }

    public void add_key(int num_keys)
    {
        key_count += num_keys;
    }

    public int return_keys()
    {
        return key_count;
    }

    public void add_bomb(int num_bombs)
    {
        bomb_count += num_bombs;
    }

    public int return_bombs()
    {
        return bomb_count;
    }

    public void add_Life(int num_life)
    {
        life_count += num_life;
    }

    public int return_Life()
    {
        return life_count;
    }
}
