using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ItemTests
    {
        [Fact]
        public void ItemsComeFromTheConfigAndAreAddedUsedAndUpgradedWithTheirEvents()
        {
            Fresh.Engine();
            var events = new List<string>();
            OnGameEvent listener = (s, e) => events.Add(e is ItemCountChangeEvent c ? "count " + c.itemId + " " + c.nums
                : "level " + ((ItemUpgradeEvent)e).itemId + " " + ((ItemUpgradeEvent)e).level);
            GameEventDispatcher.addListener(ItemCountChangeEvent.Tag, listener);
            GameEventDispatcher.addListener(ItemUpgradeEvent.TAG, listener);
            try
            {
                ItemManager items = ItemManager.instance;
                Assert.Equal("diamond", items.GetItem(1).tag);
                Assert.Equal(6, items.getItemsByTag("role").Count);
                items.AddItem(2, 100);
                Assert.False(items.UseItem(2, 101));
                Assert.True(items.UseItem(2, 30));
                items.UpgradeItem(100, 2);
                Assert.Equal(70, items.GetItem(2).Count);
                Assert.Equal(new[] { "count 2 100", "count 2 -30", "level 100 3" }, events);
            }
            finally
            {
                GameEventDispatcher.removeListener(ItemCountChangeEvent.Tag, listener);
                GameEventDispatcher.removeListener(ItemUpgradeEvent.TAG, listener);
            }
        }

        [Fact]
        public void ItemsPersistAcrossARestart()
        {
            string data = Fresh.Engine();
            ItemManager.instance.AddItem(1, 7);
            ItemManager.instance.UpgradeItemTo(931, 4);
            PlayerPrefs.Save();
            Fresh.Engine(data);
            Assert.Equal(7, ItemManager.instance.GetItem(1).Count);
            Assert.Equal(4, ItemManager.instance.GetItem(931).Level);
        }

        [Fact]
        public void UseItemsTakesAllOrNothing()
        {
            Fresh.Engine();
            ItemManager items = ItemManager.instance;
            items.AddItem(1, 5);
            items.AddItem(2, 5);
            items.UseItems(new List<Item> { items.CloneItem(1, 3), items.CloneItem(2, 9) });
            Assert.Equal(5, items.GetItem(1).Count);
            items.UseItems(new List<Item> { items.CloneItem(1, 3), items.CloneItem(2, 4) });
            Assert.Equal(2, items.GetItem(1).Count);
            Assert.Equal(1, items.GetItem(2).Count);
        }
    }
}
