/*
 * Save record of an owned hero that stores only its template id, status and trial flag, and looks
 * up everything else. Each of Template, Name, hp, star and AudioEventPerfect reads the
 * HeroTemplate through ProxyManager.heroDataProxy on every access, and falls back to an empty
 * string or zero when the id has no template. The talent list is built on first read and cached.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DataTable;
using UNetPkg;

/// <summary>
/// An owned hero in the save: template id, main-hero status (1) and trial flag (Trail 1). The
/// rest is read from its HeroTemplate and TalentTemplates.
/// </summary>
[Serializable]
public class HeroData
{
    public int templateid;
    public int status;
    public int Trail;

    /// <summary>
    /// The cache is kept out of the save, so a loaded hero starts with null here and builds its
    /// talents again on first read.
    /// </summary>
    [NonSerialized]
    private List<TalentInfor> mTalent;

    /// <summary>
    /// This parameterless constructor is for serializers that create the object before they fill in
    /// its fields.
    /// </summary>
    public HeroData()
    {
    }

    public HeroData(int templateid)
    {
        this.templateid = templateid;
    }

    public HeroTemplate Template
    {
        get
        {
            // This getter is not cached, so each call does a fresh lookup. The getters below keep
            // the result in a local so they do one lookup each.
            return ProxyManager.heroDataProxy.GetTemplateById(templateid);
        }
    }

    public string Name
    {
        get
        {
            HeroTemplate template = Template;
            return template != null ? template.Name : string.Empty;
        }
    }

    public int hp
    {
        get
        {
            HeroTemplate template = Template;
            return template != null ? template.hp : 0;
        }
    }

    public int star
    {
        get
        {
            HeroTemplate template = Template;
            return template != null ? template.Star : 0;
        }
    }

    public string AudioEventPerfect
    {
        get
        {
            HeroTemplate template = Template;
            return template != null ? template.AudioEventPerfect : string.Empty;
        }
    }

    /// <summary>
    /// Built once from the template's Talent ids ("1,2"); unknown ids are skipped.
    /// </summary>
    [XmlIgnore]
    public List<TalentInfor> talent
    {
        get
        {
            // The list is built only once. If the template is missing at that point, the empty
            // list stays cached, and later template changes are never picked up.
            if (mTalent == null)
            {
                mTalent = new List<TalentInfor>();
                HeroTemplate template = Template;
                if (template != null && !string.IsNullOrEmpty(template.Talent))
                {
                    string[] ids = template.Talent.Split(',');
                    for (int i = 0; i < ids.Length; i++)
                    {
                        if (string.IsNullOrEmpty(ids[i]))
                        {
                            continue;
                        }
                        // For example, "1,,3" asks for ids 1 and 3. A non-numeric entry makes
                        // int.Parse throw.
                        TalentTemplate talentTemplate = ProxyManager.talentDataProxy.GetTemplateById(int.Parse(ids[i]));
                        if (talentTemplate != null)
                        {
                            mTalent.Add(new TalentInfor(talentTemplate));
                        }
                    }
                }
            }
            return mTalent;
        }
    }
}
