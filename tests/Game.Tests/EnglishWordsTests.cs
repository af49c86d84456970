/*
 * Checks the English lesson. EnglishStudyManager spells each word with pooled letter objects in
 * the container for its length and spawns the word's model. The study player runs at one of three
 * speeds, and each speed has its own speech rate. Spoken records what text-to-speech says, and
 * Take returns the recorded lines joined by '|'. Other tests cover collected items that fly to the
 * camera and are named, and the lesson's microphone controller, which listens again only after a
 * spoken-back reply.
 */
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class EnglishWordsTests : EngineTest
{
    private static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Reads the letters from the direct children of a length container. Each child is named
    /// "Text_" plus a letter, so index 5 is the letter; "Text_C(Clone)" gives 'C'.
    /// </summary>
    private static string Letters(string container)
    {
        Transform parent = GameObject.Find("EnglishStudy").transform.Find(container);
        return string.Concat(parent.GetComponentsInChildren<Transform>().Where(t => t.parent == parent).Select(t => t.name[5]));
    }

    // The word lesson: the pet is the build's study player, loaded from Player_Word.
    internal static EnglishStudyManager Lesson(string product, string player, params string[] words)
    {
        EngineHost.ProductName = product;
        GameObject pet = new GameObject(player);
        StudyEnglishPlayer walker = pet.AddComponent<StudyEnglishPlayer>();
        walker.anim = pet.AddComponent<Animator>();
        walker.player = Child(pet, "player");
        walker.huaban = Child(pet, "huaban");
        walker.car = Child(pet, "car");
        walker.handObj = Child(pet, "hand");
        EngineHost.RegisterPrefab("Player_Word/" + player, pet);
        SpawnPool pool = PoolManager.Pools.Create("Letter");
        foreach (char c in "ACELPT")
        {
            GameObject letter = new GameObject("Text_" + c);
            EngineHost.RegisterPrefab("Letters/" + letter.name, letter);
            pool.AddPrefab(letter.transform);
        }
        EnglishStudyManager esm = Add<EnglishStudyManager>("EnglishStudy");
        foreach (string length in new[] { "3", "5" })
        {
            // The containers start inactive; spelling a word activates the one whose name is the
            // word's length.
            Child(esm.gameObject, length).AddComponent<UIGrid>().gameObject.SetActive(false);
        }
        esm.isStudyWord = true;
        esm.wordsName = words;
        esm.tts = Add<TextToSpeech>("TextToSpeech");
        esm.speedSelect = new[] { new GameObject("Slow"), new GameObject("Middle"), new GameObject("Fast") };
        return esm;
    }

    [Fact]
    public void WordLessonSpellsTheWordAndThePetRunsAtTheChosenSpeedReadingIt()
    {
        using (Spoken said = new Spoken())
        {
            EnglishStudyManager esm = Lesson("Talking Cat", "PlayerCat", "Cat", "Apple", "Ball");
            EngineHost.Frame();
            StudyEnglishPlayer pet = Object.FindObjectOfType<StudyEnglishPlayer>();
            Assert.Equal("CAT", Letters("3"));
            Assert.NotNull(GameObject.Find("Cat(Clone)"));
            // The first speed, Slow, is selected at the start.
            Assert.Equal(new[] { true, false, false }, esm.speedSelect.Select(s => s.activeSelf));

            EngineHost.Click(pet.gameObject);
            // Tapping the pet reads the word aloud and sets it running.
            Assert.Equal("Cat", said.Take());
            EngineHost.Run(1f);
            Assert.InRange(pet.transform.position.x, 1f, 5f);
            // While the pet is still running, ShowNextWord does not change the word.
            esm.ShowNextWord();
            Assert.NotNull(GameObject.Find("Cat(Clone)"));
            EngineHost.Run(1f);
            Assert.Equal(6f, pet.transform.position.x, 3);

            // Changing speed puts the pet back at x = 0 and reads the word again after a short
            // delay.
            esm.AutoChangeSpeed();
            Assert.Equal(0f, pet.transform.position.x);
            Assert.True(pet.player.activeSelf && pet.huaban.activeSelf && !pet.car.activeSelf);
            // The first speed uses the player and huaban children and a speech rate of 0.5. The
            // next speed uses the car and a rate of 1.
            Assert.Equal(0.5f, TextToSpeechPlugin.SpeechRate);
            EngineHost.Run(1.1f);
            Assert.Equal("Cat", said.Take());
            EngineHost.Run(1.3f);
            Assert.Equal(6f, pet.transform.position.x, 3);
            esm.AutoChangeSpeed();
            Assert.True(!pet.player.activeSelf && !pet.huaban.activeSelf && pet.car.activeSelf);
            Assert.Equal(1f, TextToSpeechPlugin.SpeechRate);
            EngineHost.Run(2f);

            esm.ShowNextWord();
            EngineHost.Frame();
            // APPLE has five letters, so the "5" container is used and the "3" container is
            // hidden; the Cat model is replaced by the Apple model.
            Assert.Equal("APPLE", Letters("5"));
            Assert.False(esm.transform.Find("3").gameObject.activeSelf);
            Assert.Null(GameObject.Find("Cat(Clone)"));
            Assert.NotNull(GameObject.Find("Apple(Clone)"));
            EngineHost.Run(3f);
            Assert.Equal("Cat|Apple", said.Take());
            // No container for four letters: only the model shows.
            esm.ShowNextWord();
            EngineHost.Run(3f);
            esm.ShowNextWord();
            // After Ball, the list wraps back to Cat.
            Assert.Equal("CAT", Letters("3"));
        }
    }

    [Fact]
    public void CollectedItemFliesToTheCameraIsNamedAndShrinksAway()
    {
        using (Spoken said = new Spoken())
        {
            Transform cam = Add<PlayerCamera>("Camera").transform;
            cam.position = new Vector3(0, 2, -10);
            EnglishMenuUI menu = Add<EnglishMenuUI>("EnglishMenu");
            menu.letterBgs = new GameObject("LetterBgs").transform;
            Child(menu.letterBgs.gameObject, "A").SetActive(false);
            Add<EnglishStudyManager>("English").tts = Add<TextToSpeech>("TextToSpeech");
            RunnerNumber item = Add<RunnerNumber>("AppleItem");
            item.itemName = "Apple";
            item.hasDescription = true;
            item.description = "A red fruit";
            BoxCollider box = item.gameObject.AddComponent<BoxCollider>();
            item.transform.position = new Vector3(3, 0, 9);
            Collider rock = Add<BoxCollider>("Rock");
            Collider runner = Add<BoxCollider>("Runner");
            // Only a collider tagged Player collects the item; the Rock trigger above is ignored.
            runner.gameObject.tag = "Player";
            EngineHost.Frame();

            EngineHost.TriggerEnter(item.gameObject, rock);
            Assert.True(box.enabled);
            EngineHost.TriggerEnter(item.gameObject, runner);
            Assert.False(box.enabled);
            // Once collected, the item's collider is turned off and the item is parented to the
            // camera, which carries it into view.
            Assert.Equal(cam, item.transform.parent);
            EngineHost.Run(1.6f);
            // The name and the description are read together, and the background for the item's
            // first letter is switched on.
            Assert.Equal("Apple. A red fruit", said.Take());
            Assert.True(menu.letterBgs.Find("A").gameObject.activeSelf);
            // The item ends about 3.5 units in front of the camera and 1 unit up.
            Assert.True(Vector3.Distance(new Vector3(0, 1, 3.5f), item.transform.localPosition) < 0.01f);

            GameObject go = item.gameObject;
            EngineHost.Run(2f);
            Assert.InRange(go.transform.localScale.x, 0.01f, 0.1f);
            EngineHost.Run(1.1f);
            // The item shrinks and is then destroyed; Unity's overloaded equality makes the
            // destroyed object compare equal to null.
            Assert.True(go == null);
        }
    }

    // The English lesson's mic and recognizers, no conversation controller.
    private static EnglishGLMicController Listener(EnglishStudyManager esm, EnglishGLMicController.STTType type)
    {
        GameObject mic = new GameObject("Mic");
        mic.AddComponent<BaiduSTT>();
        EnglishGLMicController em = mic.AddComponent<EnglishGLMicController>();
        em.esm = esm;
        em.currentSttType = type;
        em._dbgMode = false;
        esm.tts = Add<TextToSpeech>("TextToSpeech");
        esm.stt = Add<DialogueSpeechToText>("SpeechToText");
        esm.stt.esm = esm;
        return em;
    }

    [Fact]
    public void RepeatAfterMeSpeaksBackWhatTheChildSaidAndListensAgain()
    {
        using (Spoken said = new Spoken())
        {
            EnglishStudyManager esm = Add<EnglishStudyManager>("English");
            Listener(esm, EnglishGLMicController.STTType.GoogleSTT);
            // With the GoogleSTT type, the speech plugin is listening after about two seconds.
            EngineHost.Run(2.1f);
            Assert.True(SpeechPlugin.IsListening);

            foreach (string line in new[] { "apple", "red car" })
            {
                SpeechPlugin.Hear(line);
                EngineHost.Run(0.2f);
                // Each heard line is spoken back unchanged, and the plugin is listening again
                // before the next one.
                Assert.Equal(line, said.Take());
                Assert.True(SpeechPlugin.IsListening);
            }
        }
    }

    [Fact]
    public void OnlyTheSpokenBackReplyRestartsTheMicListening()
    {
        using (Spoken said = new Spoken())
        {
            EnglishStudyManager esm = Add<EnglishStudyManager>("English");
            EnglishGLMicController em = Listener(esm, EnglishGLMicController.STTType.BaiduSTT);
            EngineHost.Frame();
            // With the BaiduSTT type, the controller is already listening after the first frame.
            // MStartNone then puts it in NONE so that the effect of each reply can be seen.
            Assert.Equal(AIGLMicController.StatusEnum.LISTEN, em._Status);
            em.MStartNone();

            esm.SpeakOut("Cat");
            EngineHost.Run(0.2f);
            // SpeakOut speaks but leaves the mic in NONE. Only Texttospeech, the spoken-back
            // reply, sets it to LISTEN again.
            Assert.Equal(AIGLMicController.StatusEnum.NONE, em._Status);
            esm.Texttospeech("Cat");
            EngineHost.Run(0.2f);
            Assert.Equal("Cat|Cat", said.Take());
            Assert.Equal(AIGLMicController.StatusEnum.LISTEN, em._Status);
        }
    }
}
