/*
 * Builds a fixed list of named colour categories for the editor, each holding ColorGroup entries
 * that pair a display label with further strings. The constructor fills the list once, and Items
 * hands it out directly, so the host sees categories and groups in the order they are added here.
 */
using System.Collections.Generic;

namespace TelriNix.AO
{
    public class ColorCategories : IColorCategories
    {
        /// <summary>
        /// Live list returned by Items. GameMode.Cleanup clears this very list, which empties it
        /// for anyone still holding a reference.
        /// </summary>
        private List<Category> items = new List<Category>();

        /// <summary>
        /// Adds six categories in display order: Chat, Chat (cont.), Info box, NPC Chat, Combat and
        /// Misc. Each of them gets seven groups except Info box, which gets four.
        /// </summary>
        public ColorCategories()
        {
            // Chat channels are split over two categories of seven groups each.
            Category chat = new Category("Chat");
            chat.Items.Add(new ColorGroup("Org. chat", "ctch_clan", "CCClanColor"));
            chat.Items.Add(new ColorGroup("Raid chat", "ctch_raid"));
            chat.Items.Add(new ColorGroup("Team chat", "ctch_team", "CCTeamColor"));
            chat.Items.Add(new ColorGroup("Private groups", "ctch_pgroup"));
            // A group may carry more than one string after its label; this one has three.
            chat.Items.Add(new ColorGroup("Private messages", "ct_itell", "ctch_tell", "CCTellColor"));
            chat.Items.Add(new ColorGroup("OOC", "ctch_newbie", "CCNewbieColor"));
            // The second string here is the group's tooltip, and its two colours follow as an array.
            chat.Items.Add(new ColorGroup("Misc.", "This is used various places, among others Org Leaders chat, and Social chat on TestLive", new string[] { "ctch_misc", "CCMiscColor" }));
            items.Add(chat);

            Category chat2 = new Category("Chat (cont.)");
            chat2.Items.Add(new ColorGroup("Vicinity", "ctch_vicinity", "CCVicinityColor"));
            chat2.Items.Add(new ColorGroup("Whispers", "ctch_whisper", "CCWhisperColor"));
            chat2.Items.Add(new ColorGroup("Shouts", "ctch_shout", "CCShoutColor"));
            chat2.Items.Add(new ColorGroup("Emotes", "ctch_emote", "CCEmoteColor"));
            chat2.Items.Add(new ColorGroup("Shopping channels", "ctch_seekingteam", "CCSeekingTeamColor"));
            chat2.Items.Add(new ColorGroup("Your pet", "ctch_mypet"));
            chat2.Items.Add(new ColorGroup("Other pets", "ctch_otherpet"));
            items.Add(chat2);

            // Info box and NPC Chat groups each pass a single string after the label.
            Category infobox = new Category("Info box");
            infobox.Items.Add(new ColorGroup("Headline", "CCInfoHeadline"));
            infobox.Items.Add(new ColorGroup("Header", "CCInfoHeader"));
            infobox.Items.Add(new ColorGroup("Normal text", "CCInfoText"));
            infobox.Items.Add(new ColorGroup("Bold text", "CCInfoTextBold"));
            items.Add(infobox);

            Category npcChat = new Category("NPC Chat");
            npcChat.Items.Add(new ColorGroup("NPC chat text", "CCNPCChatText"));
            npcChat.Items.Add(new ColorGroup("NPC OOC text", "CCNPCOOCText"));
            npcChat.Items.Add(new ColorGroup("NPC emotes", "CCNPCChatEmote"));
            npcChat.Items.Add(new ColorGroup("NPC system text", "CCNPCChatSystem"));
            npcChat.Items.Add(new ColorGroup("Your chat text", "CCNPCChatQuestion"));
            npcChat.Items.Add(new ColorGroup("Descriptions", "CCNPCChatDescription"));
            npcChat.Items.Add(new ColorGroup("Trade text", "CCNPCChatTrade"));
            items.Add(npcChat);

            // Combat groups each pass one string. Their labels separate hits on you, hits on
            // others and hits by your pet.
            Category combat = new Category("Combat");
            combat.Items.Add(new ColorGroup("You got hit by a monster", "CCMonsterHitMeColor"));
            combat.Items.Add(new ColorGroup("You got hit by a player", "CCPlayerHitMeColor"));
            combat.Items.Add(new ColorGroup("You got hit by nano damage", "CCMeHitByNanoColor"));
            combat.Items.Add(new ColorGroup("You got hit by unknown source", "CCMeHitOtherColor"));
            combat.Items.Add(new ColorGroup("Your pet hit someone", "CCOtherHitOtherMyPetColor"));
            combat.Items.Add(new ColorGroup("Others got hit by nano damage", "CCOtherHitByNanoColor"));
            combat.Items.Add(new ColorGroup("Others got hit by others", "CCOtherHitOtherColor"));
            items.Add(combat);

            // Shown as Misc. Its groups pass one string each, except the tower messages group,
            // which passes two.
            Category feedback = new Category("Misc.");
            feedback.Items.Add(new ColorGroup("Org. & Tower messages ", "ctch_tower", "CCTowerColor"));
            feedback.Items.Add(new ColorGroup("XP/SK feedback", "CCMeGotXpColor"));
            feedback.Items.Add(new ColorGroup("Research feedback", "ctch_research"));
            feedback.Items.Add(new ColorGroup("Healing feedback", "CCMeHealedColor"));
            feedback.Items.Add(new ColorGroup("Skill available", "CCSkillColor"));
            feedback.Items.Add(new ColorGroup("Nano casting feedback", "CCMeCastNano"));
            feedback.Items.Add(new ColorGroup("System messages", "ct_system"));
            items.Add(feedback);
        }

        /// <summary>
        /// Returns the same list on every call, not a copy.
        /// </summary>
        public List<Category> Items
        {
            get
            {
                return items;
            }
        }
    }
}
