/*
 * Represents a cached monster on the map; its type and name are both looked up from its level
 * through Game.Instance.Monsters.
 */
using System;
using SimpleJson;
using UnityEngine;

public class MonsterCacheResource : MapCacheResource {
    public enum MonsterType {
        None = 0,
        Wraith = 1,
        Ogre = 2,
        Dragon = 3
    }
    public MonsterType Type { get; private set; }
    public string Name { get; private set; }

    protected const string monsterLevel = "level";
    protected const string monsterName = "name";
    protected const string monsterType = "type";
    protected const string monsterRewards = "rewards";

    public MonsterCacheResource(JSONNode details) : base(details) { }

    public override void UpdateCacheResource(JSONNode details) {
        ConstructResource(details);
    }

    public override void ConstructResource(JSONNode details) {
        base.ConstructResource(details);

        // A message without a level passes -1 to both lookups.
        int level = -1;
        object ob;

        if (details.TryGetValue(monsterLevel, out ob))
            level = ConvertJson.ToInt32(ob);

        // m_Level is overwritten on every update, even when the level key is absent.
        this.m_Level = level;
        this.Type = Game.Instance.Monsters.GetMonsterType(level);
        this.Name = Game.Instance.Monsters.GetMonsterName(level);
    }
}
