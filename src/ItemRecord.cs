/*
 * Holds one item row, built either from a sheet row (column name to cell text) through Converter
 * or from a packed binary table. A missing or unconvertible cell falls back to the default given
 * in each call, so a sparse sheet still yields a full record. Write emits the fields in exactly
 * the order the BinaryReader constructor reads them, so the two must change together or every
 * later field is misread. Abilities are kept as type/data/data_add triples, and the name and
 * description properties look their indices up in TableMgr's string table.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// One item. name and dest are string-table indices. The ability columns are parallel
/// comma-separated lists: ability_type (eABILITY_TYPE names), ability_data, ability_data_add.
/// </summary>
public class ItemRecord {
    /// <summary>
    /// One ability, gathered from the same position in the three parallel ability columns.
    /// </summary>
    public class AbilityData {
        public eABILITY_TYPE type;
        public long data;
        public long data_add;
    }

    public int index;
    public eITEM_TYPE type;
    public int subType;
    public int name;
    public int dest;
    public string icon;
    public int icon_index;
    public eCOST_TYPE buy_type;
    public long buy_cost;
    public eCOST_TYPE sell_type;
    public long sell_cost;
    public long grade_cash;
    public string attack_ani;
    public float attack_time;
    public string attack_effect;
    public List<AbilityData> m_abilityList = new List<AbilityData>();

    public ItemRecord(Dictionary<string, string> _data) {
        index = Converter.Get<int>(_data, "index", 0);
        // An enum cell is parsed by name or number, ignoring case, so "Equip" and "equip" both
        // parse; an unparseable cell gives equip.
        type = Converter.Get<eITEM_TYPE>(_data, "type", eITEM_TYPE.equip);
        subType = Converter.Get<int>(_data, "subType", 0);
        name = Converter.Get<int>(_data, "name", 0);
        dest = Converter.Get<int>(_data, "dest", 0);
        icon = Converter.Get<string>(_data, "icon", string.Empty);
        icon_index = Converter.Get<int>(_data, "icon_index", 0);
        // Both cost types fall back to gold when their cell is missing or does not parse.
        buy_type = Converter.Get<eCOST_TYPE>(_data, "buy_type", eCOST_TYPE.gold);
        buy_cost = Converter.Get<long>(_data, "buy_cost", 0);
        sell_type = Converter.Get<eCOST_TYPE>(_data, "sell_type", eCOST_TYPE.gold);
        sell_cost = Converter.Get<long>(_data, "sell_cost", 0);
        grade_cash = Converter.Get<long>(_data, "grade_cash", 0);
        attack_ani = Converter.Get<string>(_data, "attack_ani", string.Empty);
        attack_time = Converter.Get<float>(_data, "attack_time", 0.0f);
        attack_effect = Converter.Get<string>(_data, "attack_effect", string.Empty);

        // The ability_type list alone sets how many abilities exist; an entry that does not parse
        // becomes the enum's default value rather than being dropped.
        List<eABILITY_TYPE> types = Converter.GetList<eABILITY_TYPE>(_data, "ability_type");
        List<long> datas = Converter.GetList<long>(_data, "ability_data");
        List<long> adds = Converter.GetList<long>(_data, "ability_data_add");
        for (int i = 0; i < types.Count; ++i) {
            AbilityData ability = new AbilityData();
            ability.type = types[i];
            // A shorter data or add list pads with 0, and extra entries past the type count are
            // ignored: types "a,b" with data "5" give data 5 and 0.
            ability.data = i < datas.Count ? datas[i] : 0;
            ability.data_add = i < adds.Count ? adds[i] : 0;
            m_abilityList.Add(ability);
        }
    }

    /// <summary>
    /// Enums are stored as Int32, and strings are BinaryWriter's length-prefixed strings, so icon
    /// and attack_ani may be empty but not null when written back.
    /// </summary>
    public ItemRecord(BinaryReader br) {
        index = br.ReadInt32();
        type = (eITEM_TYPE)br.ReadInt32();
        subType = br.ReadInt32();
        name = br.ReadInt32();
        dest = br.ReadInt32();
        icon = br.ReadString();
        icon_index = br.ReadInt32();
        buy_type = (eCOST_TYPE)br.ReadInt32();
        buy_cost = br.ReadInt64();
        sell_type = (eCOST_TYPE)br.ReadInt32();
        sell_cost = br.ReadInt64();
        grade_cash = br.ReadInt64();
        attack_ani = br.ReadString();
        attack_time = br.ReadSingle();
        attack_effect = br.ReadString();

        // A count precedes the triples, each an Int32 followed by two Int64s (20 bytes).
        int count = br.ReadInt32();
        for (int i = 0; i < count; ++i) {
            AbilityData ability = new AbilityData();
            ability.type = (eABILITY_TYPE)br.ReadInt32();
            ability.data = br.ReadInt64();
            ability.data_add = br.ReadInt64();
            m_abilityList.Add(ability);
        }
    }

    public void Write(BinaryWriter bw) {
        bw.Write(index);
        bw.Write((int)type);
        bw.Write(subType);
        bw.Write(name);
        bw.Write(dest);
        bw.Write(icon);
        bw.Write(icon_index);
        bw.Write((int)buy_type);
        bw.Write(buy_cost);
        bw.Write((int)sell_type);
        bw.Write(sell_cost);
        bw.Write(grade_cash);
        bw.Write(attack_ani);
        bw.Write(attack_time);
        bw.Write(attack_effect);

        // The count goes first so the reader knows how many triples follow.
        bw.Write(m_abilityList.Count);
        foreach (AbilityData i in m_abilityList) {
            bw.Write((int)i.type);
            bw.Write(i.data);
            bw.Write(i.data_add);
        }
    }

    /// <summary>
    /// Both text properties look their index up on every read; nothing is cached here.
    /// </summary>
    public string getName { get { return XcSingleton<TableMgr>.Instance.stringTable.GetText(name); } }
    public string getDest { get { return XcSingleton<TableMgr>.Instance.stringTable.GetText(dest); } }

    /// <summary>
    /// A book's skill is its first ability; none without abilities.
    /// </summary>
    public eABILITY_TYPE GetSkillType() {
        // An item without abilities has no skill.
        if (0 == m_abilityList.Count) {
            return eABILITY_TYPE.none;
        }
        return m_abilityList[0].type;
    }

    /// <summary>
    /// The data of the first ability of that type, 0 when there is none.
    /// </summary>
    public long GetAbilityData(eABILITY_TYPE _type) {
        // The first match wins; later abilities of the same type are never read.
        foreach (AbilityData i in m_abilityList) {
            if (i.type == _type) {
                return i.data;
            }
        }
        return 0;
    }
}
