/*
 * Builds one stage row from a spreadsheet row or from packed binary, and writes it back in the
 * exact field order that the binary constructor reads, so the two must change together. The ints
 * are Int32, the stats and reward_amount are Int64, reward_type is stored as its Int32 value, and
 * each list is an Int32 count followed by its items.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// One stage's monster: its weapon, armour and books with their grades, base stats, and the reward
/// for winning. mob_book_list and mob_book_grade_list are comma-separated in one cell each.
/// </summary>
public class StageRecord {
    public int index;
    public int mob_weapon;
    public int mob_weapon_grade;
    public int mob_armer;
    public int mob_armer_grade;
    public long attack;
    public long defence;
    public long hp;
    public List<int> mob_book_list;
    public List<int> mob_book_grade_list;
    public eREWARD_TYPE reward_type;
    public long reward_amount;

    public StageRecord(Dictionary<string, string> _data) {
        index = Converter.Get<int>(_data, "index", 0);
        mob_weapon = Converter.Get<int>(_data, "mob_weapon", 0);
        mob_weapon_grade = Converter.Get<int>(_data, "mob_weapon_grade", 0);
        mob_armer = Converter.Get<int>(_data, "mob_armer", 0);
        mob_armer_grade = Converter.Get<int>(_data, "mob_armer_grade", 0);
        attack = Converter.Get<long>(_data, "attack", 0);
        defence = Converter.Get<long>(_data, "defence", 0);
        hp = Converter.Get<long>(_data, "hp", 0);
        mob_book_list = Converter.GetList<int>(_data, "mob_book_list");
        mob_book_grade_list = Converter.GetList<int>(_data, "mob_book_grade_list");
        reward_type = Converter.Get<eREWARD_TYPE>(_data, "reward_type", eREWARD_TYPE.gold);
        reward_amount = Converter.Get<long>(_data, "reward_amount", 0);
    }

    /// <summary>
    /// The read order here is the file format and mirrors Write field for field.
    /// </summary>
    public StageRecord(BinaryReader br) {
        index = br.ReadInt32();
        mob_weapon = br.ReadInt32();
        mob_weapon_grade = br.ReadInt32();
        mob_armer = br.ReadInt32();
        mob_armer_grade = br.ReadInt32();
        attack = br.ReadInt64();
        defence = br.ReadInt64();
        hp = br.ReadInt64();
        mob_book_list = ReadList(br);
        mob_book_grade_list = ReadList(br);
        // The enum is restored by casting the Int32 that Write stored for it.
        reward_type = (eREWARD_TYPE)br.ReadInt32();
        reward_amount = br.ReadInt64();
    }

    public void Write(BinaryWriter bw) {
        bw.Write(index);
        bw.Write(mob_weapon);
        bw.Write(mob_weapon_grade);
        bw.Write(mob_armer);
        bw.Write(mob_armer_grade);
        bw.Write(attack);
        bw.Write(defence);
        bw.Write(hp);
        // Books and grades go out as two separate lists, each with its own count.
        WriteList(bw, mob_book_list);
        WriteList(bw, mob_book_grade_list);
        bw.Write((int)reward_type);
        bw.Write(reward_amount);
    }

    /// <summary>
    /// Reads a list in the form WriteList produces. A count of 0 gives an empty list, not null.
    /// </summary>
    static List<int> ReadList(BinaryReader br) {
        int count = br.ReadInt32();
        List<int> list = new List<int>(count);
        for (int i = 0; i < count; ++i) {
            list.Add(br.ReadInt32());
        }
        return list;
    }

    /// <summary>
    /// The count goes first so that ReadList knows how many Int32 values follow. For example, [3,
    /// 7] is written as 2, 3, 7.
    /// </summary>
    static void WriteList(BinaryWriter bw, List<int> _list) {
        bw.Write(_list.Count);
        foreach (int i in _list) {
            bw.Write(i);
        }
    }
}
