/*
 * Exposes quest description terms as read-only static string properties on ScriptLocalization, so
 * game code can write ScriptLocalization.QuestShortDescription12 instead of passing key strings
 * around. Every getter hands a string literal equal to its own name to the class's static Get
 * method and returns that result unchanged. No field or cache exists here, so each read runs a new
 * lookup, and text read after a language switch follows the new language. The properties share no
 * state and none depends on another, so they may be read in any order and any number of times.
 */
namespace I2.Loc
{
    using UnityEngine;

    public static partial class ScriptLocalization
    {
      /// <summary>
      /// The quoted key, not the property name, is what reaches the lookup. Keeping the two
      /// identical lets a reader find a term from any call site. Editing only the literal breaks
      /// the link to its translation, yet every caller still compiles.
      /// </summary>
      public static string QuestLongDescription727
      {
          // Only a getter exists, so callers can read but never assign. Changing what
          // QuestLongDescription727 shows means changing the translation data, not this class.
          get
          {
              // Get is called with no qualifier, and no using static directive brings one in, so
              // it resolves to a static member of ScriptLocalization itself. Whatever it returns,
              // null or empty included, is passed back as is, because nothing here checks it.
              return Get("QuestLongDescription727");
          }
      }
      /// <summary>
      /// A misspelled property name fails to compile at every call site. A misspelled key inside
      /// the quotes compiles without complaint and only shows up when the lookup runs, so when a
      /// description comes out wrong the literal is the first thing to compare against the term
      /// list.
      /// </summary>
      public static string QuestLongDescription728
      {
          get
          {
              // The lookup sits inside the getter, so it runs on each read rather than once at
              // load. Reading QuestLongDescription728 before and after a language switch gives
              // texts in two different languages.
              return Get("QuestLongDescription728");
          }
      }
      /// <summary>
      /// A caller that copies the result into its own field keeps the earlier language's text after
      /// a switch. Only reading the property again picks up the new one.
      /// </summary>
      public static string QuestLongDescription729
      {
          get
          {
              // Two reads in a row call Get twice, because nothing is memoised here. Code that
              // reads the same description every frame repeats the lookup every frame and may want
              // to keep the result locally.
              return Get("QuestLongDescription729");
          }
      }
      /// <summary>
      /// The class is static, so there is no instance to create or pass around, and
      /// QuestLongDescription730 is reachable from any code that references the I2.Loc namespace.
      /// </summary>
      public static string QuestLongDescription730
      {
          get
          {
              return Get("QuestLongDescription730");
          }
      }
      /// <summary>
      /// Digits in a key are plain text and are never parsed as a number. QuestLongDescription731
      /// and a key spelled with a leading zero would therefore be different strings handed to Get.
      /// </summary>
      public static string QuestLongDescription731
      {
          get
          {
              return Get("QuestLongDescription731");
          }
      }
      /// <summary>
      /// Because the class is partial, this block adds members to one class shared by all its
      /// parts. Declaring QuestLongDescription732 a second time in any part stops compilation with
      /// a duplicate member error.
      /// </summary>
      public static string QuestLongDescription732
      {
          get
          {
              return Get("QuestLongDescription732");
          }
      }
      /// <summary>
      /// No backing field stands behind any of these properties, so adding entries here adds code
      /// but no per-run storage.
      /// </summary>
      public static string QuestLongDescription733
      {
          get
          {
              return Get("QuestLongDescription733");
          }
      }
      /// <summary>
      /// Getter bodies are identical except for the literal. A new entry is made by copying one
      /// block and changing both the name and the quoted key to the same new text.
      /// </summary>
      public static string QuestLongDescription734
      {
          // The accessor does nothing besides the call, so reading the property costs exactly as
          // much as Get itself.
          get
          {
              return Get("QuestLongDescription734");
          }
      }
      /// <summary>
      /// If name and key ever differ, say the property QuestLongDescription735 passing a key ending
      /// in 736, callers reading 735 silently get 736's text. The compiler cannot see the mismatch.
      /// </summary>
      public static string QuestLongDescription735
      {
          get
          {
              // Because the class holds no static field, it has no static initialisation work
              // here. As far as this code goes, the first access to any property costs the same as
              // later ones.
              return Get("QuestLongDescription735");
          }
      }
      public static string QuestLongDescription736
      {
          get
          {
              return Get("QuestLongDescription736");
          }
      }
      /// <summary>
      /// Property syntax hides that reading QuestLongDescription737 is a method call. It runs
      /// whenever the property is evaluated, including when a debugger displays it.
      /// </summary>
      public static string QuestLongDescription737
      {
          get
          {
              return Get("QuestLongDescription737");
          }
      }
      /// <summary>
      /// A static property like this one can be read before any scene object exists, but the text
      /// it returns depends entirely on what Get can reach at that moment.
      /// </summary>
      public static string QuestLongDescription738
      {
          get
          {
              return Get("QuestLongDescription738");
          }
      }
      /// <summary>
      /// Entries follow the character-by-character order of their names, not numeric order, which
      /// is why the next property is 74 rather than 740.
      /// </summary>
      public static string QuestLongDescription739
      {
          get
          {
              return Get("QuestLongDescription739");
          }
      }
      /// <summary>
      /// 74 sits between 739 and 740. After the shared text QuestLongDescription7, 739 has '3'
      /// where 74 has '4', so 739 sorts first. Then 74 is a prefix of 740, so the shorter name
      /// comes first.
      /// </summary>
      public static string QuestLongDescription74
      {
          get
          {
              return Get("QuestLongDescription74");
          }
      }
      /// <summary>
      /// Position within the class has no effect on behaviour. The text ordering only helps a
      /// maintainer find a term, and a property placed out of order still works the same.
      /// </summary>
      public static string QuestLongDescription740
      {
          get
          {
              return Get("QuestLongDescription740");
          }
      }
      public static string QuestLongDescription741
      {
          get
          {
              return Get("QuestLongDescription741");
          }
      }
      /// <summary>
      /// Each property is public, so removing or renaming one breaks every script that reads it at
      /// compile time, even if the translation key itself stays in the data.
      /// </summary>
      public static string QuestLongDescription742
      {
          get
          {
              return Get("QuestLongDescription742");
          }
      }
      public static string QuestLongDescription743
      {
          get
          {
              return Get("QuestLongDescription743");
          }
      }
      /// <summary>
      /// The return type is string, so the value can go straight into any text field. Whatever the
      /// translation holds arrives exactly as Get returns it.
      /// </summary>
      public static string QuestLongDescription744
      {
          get
          {
              return Get("QuestLongDescription744");
          }
      }
      public static string QuestLongDescription745
      {
          get
          {
              return Get("QuestLongDescription745");
          }
      }
      /// <summary>
      /// Filling a list with many descriptions costs one Get call per property read, since each
      /// getter handles exactly one key.
      /// </summary>
      public static string QuestLongDescription746
      {
          get
          {
              return Get("QuestLongDescription746");
          }
      }
      /// <summary>
      /// Because the key is hard-coded per property, code that chooses a description by quest
      /// number at run time cannot select one of these properties by that number without
      /// reflection. The fixed names serve call sites that know the quest when the code is written.
      /// </summary>
      public static string QuestLongDescription747
      {
          get
          {
              return Get("QuestLongDescription747");
          }
      }
      /// <summary>
      /// The key literal is a compile-time constant, so the string passed for
      /// QuestLongDescription748 is the same on every read and cannot be altered at run time.
      /// </summary>
      public static string QuestLongDescription748
      {
          get
          {
              return Get("QuestLongDescription748");
          }
      }
      public static string QuestLongDescription749
      {
          get
          {
              return Get("QuestLongDescription749");
          }
      }
      public static string QuestLongDescription750
      {
          get
          {
              return Get("QuestLongDescription750");
          }
      }
      /// <summary>
      /// QuestLongDescription751 never reads another description. A bad translation entry therefore
      /// affects only the property whose literal names that key.
      /// </summary>
      public static string QuestLongDescription751
      {
          get
          {
              return Get("QuestLongDescription751");
          }
      }
      /// <summary>
      /// Removing a term from the translation data does not remove this property. Callers keep
      /// compiling while the key no longer has a matching entry.
      /// </summary>
      public static string QuestLongDescription752
      {
          get
          {
              return Get("QuestLongDescription752");
          }
      }
      /// <summary>
      /// Using the property rather than passing a hand-written string to Get gives callers editor
      /// completion and compile-time checks on the name. The lookup done at run time is the same.
      /// </summary>
      public static string QuestLongDescription753
      {
          get
          {
              return Get("QuestLongDescription753");
          }
      }
      public static string QuestLongDescription754
      {
          get
          {
              return Get("QuestLongDescription754");
          }
      }
      /// <summary>
      /// 78 follows 754 because, after QuestLongDescription7, the next characters are '8' and '5',
      /// and '5' is lower.
      /// </summary>
      public static string QuestLongDescription78
      {
          get
          {
              return Get("QuestLongDescription78");
          }
      }
      /// <summary>
      /// 78 comes before 782 because it is a prefix of it. In character order, a string always
      /// sorts ahead of any longer string that starts with it.
      /// </summary>
      public static string QuestLongDescription782
      {
          get
          {
              return Get("QuestLongDescription782");
          }
      }
      public static string QuestLongDescription783
      {
          get
          {
              return Get("QuestLongDescription783");
          }
      }
      /// <summary>
      /// Every getter is static and takes no arguments, so the text returned can differ between
      /// reads only through state that Get consults, such as the chosen language.
      /// </summary>
      public static string QuestLongDescription784
      {
          get
          {
              return Get("QuestLongDescription784");
          }
      }
      /// <summary>
      /// Only the literal changes between entries, so a search for a quoted key finds exactly the
      /// one property that serves it.
      /// </summary>
      public static string QuestLongDescription785
      {
          get
          {
              return Get("QuestLongDescription785");
          }
      }
      public static string QuestLongDescription786
      {
          get
          {
              return Get("QuestLongDescription786");
          }
      }
      public static string QuestLongDescription787
      {
          get
          {
              return Get("QuestLongDescription787");
          }
      }
      public static string QuestLongDescription788
      {
          get
          {
              return Get("QuestLongDescription788");
          }
      }
      public static string QuestLongDescription789
      {
          get
          {
              return Get("QuestLongDescription789");
          }
      }
      /// <summary>
      /// 79 follows 789. Both share QuestLongDescription7, and then '8' against '9' puts 789 first;
      /// 79 is in turn a prefix of 790 below.
      /// </summary>
      public static string QuestLongDescription79
      {
          get
          {
              return Get("QuestLongDescription79");
          }
      }
      public static string QuestLongDescription790
      {
          get
          {
              return Get("QuestLongDescription790");
          }
      }
      public static string QuestLongDescription791
      {
          get
          {
              return Get("QuestLongDescription791");
          }
      }
      /// <summary>
      /// Whether a key exists in the translation data is decided inside Get at read time. The
      /// property compiles whether or not QuestLongDescription792 has an entry.
      /// </summary>
      public static string QuestLongDescription792
      {
          get
          {
              return Get("QuestLongDescription792");
          }
      }
      /// <summary>
      /// A search across scripts for QuestLongDescription793 finds both the call sites and, in
      /// quotes, the key here, since the two are the same text.
      /// </summary>
      public static string QuestLongDescription793
      {
          get
          {
              return Get("QuestLongDescription793");
          }
      }
      public static string QuestLongDescription794
      {
          get
          {
              return Get("QuestLongDescription794");
          }
      }
      /// <summary>
      /// The same number under the Long and Short prefixes gives two separate keys, so a long and a
      /// short text for one quest are read through two different properties.
      /// </summary>
      public static string QuestLongDescription795
      {
          get
          {
              return Get("QuestLongDescription795");
          }
      }
      public static string QuestLongDescription796
      {
          get
          {
              return Get("QuestLongDescription796");
          }
      }
      public static string QuestLongDescription797
      {
          get
          {
              return Get("QuestLongDescription797");
          }
      }
      public static string QuestLongDescription798
      {
          get
          {
              return Get("QuestLongDescription798");
          }
      }
      public static string QuestLongDescription799
      {
          get
          {
              return Get("QuestLongDescription799");
          }
      }
      /// <summary>
      /// The single-digit name 8 comes after 799, since its first digit '8' is higher than '7'. It
      /// comes before 800 because it is a prefix of that name.
      /// </summary>
      public static string QuestLongDescription8
      {
          get
          {
              return Get("QuestLongDescription8");
          }
      }
      /// <summary>
      /// 800 follows 8 as its extension and starts a run of names that all begin with 80.
      /// </summary>
      public static string QuestLongDescription800
      {
          get
          {
              return Get("QuestLongDescription800");
          }
      }
      public static string QuestLongDescription801
      {
          get
          {
              return Get("QuestLongDescription801");
          }
      }
      /// <summary>
      /// Reading QuestLongDescription802 from several places returns whatever Get yields at each
      /// moment. Callers need not coordinate, since the property holds nothing between reads.
      /// </summary>
      public static string QuestLongDescription802
      {
          get
          {
              return Get("QuestLongDescription802");
          }
      }
      public static string QuestLongDescription803
      {
          get
          {
              return Get("QuestLongDescription803");
          }
      }
      public static string QuestLongDescription804
      {
          get
          {
              return Get("QuestLongDescription804");
          }
      }
      /// <summary>
      /// The block layout with a separate get accessor is only form; an expression-bodied property
      /// would call the same Get with the same key and behave identically.
      /// </summary>
      public static string QuestLongDescription805
      {
          get
          {
              return Get("QuestLongDescription805");
          }
      }
      public static string QuestLongDescription806
      {
          get
          {
              return Get("QuestLongDescription806");
          }
      }
      /// <summary>
      /// Returned text depends on the language selected at the moment of the call, not on when the
      /// calling object was created. Screens built earlier show the new language only if they read
      /// again.
      /// </summary>
      public static string QuestLongDescription807
      {
          get
          {
              return Get("QuestLongDescription807");
          }
      }
      public static string QuestLongDescription808
      {
          get
          {
              return Get("QuestLongDescription808");
          }
      }
      public static string QuestLongDescription809
      {
          get
          {
              return Get("QuestLongDescription809");
          }
      }
      /// <summary>
      /// 81 follows 809. After the shared QuestLongDescription8, the next characters are '0' and
      /// '1', and '0' is lower.
      /// </summary>
      public static string QuestLongDescription81
      {
          get
          {
              return Get("QuestLongDescription81");
          }
      }
      public static string QuestLongDescription810
      {
          get
          {
              return Get("QuestLongDescription810");
          }
      }
      public static string QuestLongDescription811
      {
          get
          {
              return Get("QuestLongDescription811");
          }
      }
      public static string QuestLongDescription812
      {
          get
          {
              return Get("QuestLongDescription812");
          }
      }
      public static string QuestLongDescription813
      {
          get
          {
              return Get("QuestLongDescription813");
          }
      }
      public static string QuestLongDescription814
      {
          get
          {
              return Get("QuestLongDescription814");
          }
      }
      public static string QuestLongDescription815
      {
          get
          {
              return Get("QuestLongDescription815");
          }
      }
      /// <summary>
      /// An empty string returned by Get reaches the caller as an empty description, not as an
      /// error, since the getter passes any value through.
      /// </summary>
      public static string QuestLongDescription816
      {
          get
          {
              return Get("QuestLongDescription816");
          }
      }
      public static string QuestLongDescription817
      {
          get
          {
              return Get("QuestLongDescription817");
          }
      }
      public static string QuestLongDescription818
      {
          get
          {
              return Get("QuestLongDescription818");
          }
      }
      public static string QuestLongDescription819
      {
          get
          {
              return Get("QuestLongDescription819");
          }
      }
      /// <summary>
      /// 820 follows 819 because the second digits, '1' against '2', decide the order.
      /// </summary>
      public static string QuestLongDescription820
      {
          get
          {
              return Get("QuestLongDescription820");
          }
      }
      public static string QuestLongDescription821
      {
          get
          {
              return Get("QuestLongDescription821");
          }
      }
      public static string QuestLongDescription822
      {
          get
          {
              return Get("QuestLongDescription822");
          }
      }
      public static string QuestLongDescription823
      {
          get
          {
              return Get("QuestLongDescription823");
          }
      }
      public static string QuestLongDescription824
      {
          get
          {
              return Get("QuestLongDescription824");
          }
      }
      /// <summary>
      /// QuestLongDescription8 and QuestLongDescription825 share a prefix but are unrelated keys;
      /// callers must use the property whose name matches the wanted term exactly.
      /// </summary>
      public static string QuestLongDescription825
      {
          get
          {
              return Get("QuestLongDescription825");
          }
      }
      public static string QuestLongDescription826
      {
          get
          {
              return Get("QuestLongDescription826");
          }
      }
      public static string QuestLongDescription827
      {
          get
          {
              return Get("QuestLongDescription827");
          }
      }
      public static string QuestLongDescription828
      {
          get
          {
              return Get("QuestLongDescription828");
          }
      }
      public static string QuestLongDescription829
      {
          get
          {
              return Get("QuestLongDescription829");
          }
      }
      /// <summary>
      /// 83 sits after 829 because '2' is lower than '3' in the second digit. It sits before 830
      /// because it is a prefix of that name.
      /// </summary>
      public static string QuestLongDescription83
      {
          get
          {
              return Get("QuestLongDescription83");
          }
      }
      public static string QuestLongDescription830
      {
          get
          {
              return Get("QuestLongDescription830");
          }
      }
      public static string QuestLongDescription831
      {
          get
          {
              return Get("QuestLongDescription831");
          }
      }
      public static string QuestLongDescription832
      {
          get
          {
              return Get("QuestLongDescription832");
          }
      }
      public static string QuestLongDescription833
      {
          get
          {
              return Get("QuestLongDescription833");
          }
      }
      public static string QuestLongDescription834
      {
          get
          {
              return Get("QuestLongDescription834");
          }
      }
      public static string QuestLongDescription835
      {
          get
          {
              return Get("QuestLongDescription835");
          }
      }
      public static string QuestLongDescription836
      {
          get
          {
              return Get("QuestLongDescription836");
          }
      }
      public static string QuestLongDescription837
      {
          get
          {
              return Get("QuestLongDescription837");
          }
      }
      public static string QuestLongDescription838
      {
          get
          {
              return Get("QuestLongDescription838");
          }
      }
      public static string QuestLongDescription839
      {
          get
          {
              return Get("QuestLongDescription839");
          }
      }
      /// <summary>
      /// 84 follows 839 and heads the 840 run, by the same prefix rule that places every two-digit
      /// name directly before its three-digit extensions.
      /// </summary>
      public static string QuestLongDescription84
      {
          get
          {
              return Get("QuestLongDescription84");
          }
      }
      public static string QuestLongDescription840
      {
          get
          {
              return Get("QuestLongDescription840");
          }
      }
      /// <summary>
      /// A term added to the translation data becomes readable through this class only once a
      /// matching property is added. Until then, it is reachable by its key alone.
      /// </summary>
      public static string QuestLongDescription841
      {
          get
          {
              return Get("QuestLongDescription841");
          }
      }
      public static string QuestLongDescription842
      {
          get
          {
              return Get("QuestLongDescription842");
          }
      }
      public static string QuestLongDescription843
      {
          get
          {
              return Get("QuestLongDescription843");
          }
      }
      public static string QuestLongDescription844
      {
          get
          {
              return Get("QuestLongDescription844");
          }
      }
      /// <summary>
      /// Every entry in this run behaves identically apart from its key. A fault that affects one
      /// property but not its neighbours therefore points at the translation data for that key
      /// rather than at this code.
      /// </summary>
      public static string QuestLongDescription845
      {
          get
          {
              return Get("QuestLongDescription845");
          }
      }
      public static string QuestLongDescription846
      {
          get
          {
              return Get("QuestLongDescription846");
          }
      }
      public static string QuestLongDescription847
      {
          get
          {
              return Get("QuestLongDescription847");
          }
      }
      public static string QuestLongDescription848
      {
          get
          {
              return Get("QuestLongDescription848");
          }
      }
      public static string QuestLongDescription849
      {
          get
          {
              return Get("QuestLongDescription849");
          }
      }
      /// <summary>
      /// 85 sits after 849 because '4' is lower than '5' in the second digit position.
      /// </summary>
      public static string QuestLongDescription85
      {
          get
          {
              return Get("QuestLongDescription85");
          }
      }
      public static string QuestLongDescription850
      {
          get
          {
              return Get("QuestLongDescription850");
          }
      }
      public static string QuestLongDescription851
      {
          get
          {
              return Get("QuestLongDescription851");
          }
      }
      public static string QuestLongDescription852
      {
          get
          {
              return Get("QuestLongDescription852");
          }
      }
      public static string QuestLongDescription853
      {
          get
          {
              return Get("QuestLongDescription853");
          }
      }
      public static string QuestLongDescription854
      {
          get
          {
              return Get("QuestLongDescription854");
          }
      }
      /// <summary>
      /// A getter here throws nothing on its own; any exception seen while reading
      /// QuestLongDescription855 comes from inside Get.
      /// </summary>
      public static string QuestLongDescription855
      {
          get
          {
              return Get("QuestLongDescription855");
          }
      }
      public static string QuestLongDescription856
      {
          get
          {
              return Get("QuestLongDescription856");
          }
      }
      public static string QuestLongDescription857
      {
          get
          {
              return Get("QuestLongDescription857");
          }
      }
      public static string QuestLongDescription858
      {
          get
          {
              return Get("QuestLongDescription858");
          }
      }
      public static string QuestLongDescription859
      {
          get
          {
              return Get("QuestLongDescription859");
          }
      }
      /// <summary>
      /// 86 falls between 859 and 860 by the same second-digit and prefix comparisons that place 85
      /// and 84 above.
      /// </summary>
      public static string QuestLongDescription86
      {
          get
          {
              return Get("QuestLongDescription86");
          }
      }
      /// <summary>
      /// 860 begins the names that extend 86, and they are ordered among themselves by their last
      /// digit from 0 to 9.
      /// </summary>
      public static string QuestLongDescription860
      {
          get
          {
              return Get("QuestLongDescription860");
          }
      }
      public static string QuestLongDescription861
      {
          get
          {
              return Get("QuestLongDescription861");
          }
      }
      public static string QuestLongDescription862
      {
          get
          {
              return Get("QuestLongDescription862");
          }
      }
      public static string QuestLongDescription863
      {
          get
          {
              return Get("QuestLongDescription863");
          }
      }
      public static string QuestLongDescription864
      {
          get
          {
              return Get("QuestLongDescription864");
          }
      }
      /// <summary>
      /// If the language changes between two reads of QuestLongDescription865 in one frame, the two
      /// reads give different texts, because each read goes back to Get.
      /// </summary>
      public static string QuestLongDescription865
      {
          get
          {
              return Get("QuestLongDescription865");
          }
      }
      public static string QuestLongDescription866
      {
          get
          {
              return Get("QuestLongDescription866");
          }
      }
      public static string QuestLongDescription867
      {
          get
          {
              return Get("QuestLongDescription867");
          }
      }
      public static string QuestLongDescription868
      {
          get
          {
              return Get("QuestLongDescription868");
          }
      }
      public static string QuestLongDescription869
      {
          get
          {
              return Get("QuestLongDescription869");
          }
      }
      /// <summary>
      /// 87 follows 869 and precedes 870, keeping the rule that a two-digit name sits directly
      /// ahead of the three-digit names it begins.
      /// </summary>
      public static string QuestLongDescription87
      {
          get
          {
              return Get("QuestLongDescription87");
          }
      }
      public static string QuestLongDescription870
      {
          get
          {
              return Get("QuestLongDescription870");
          }
      }
      public static string QuestLongDescription871
      {
          get
          {
              return Get("QuestLongDescription871");
          }
      }
      /// <summary>
      /// Because property name and key match, a term listed in the translation data as
      /// QuestLongDescription872 is read here under exactly that name.
      /// </summary>
      public static string QuestLongDescription872
      {
          get
          {
              return Get("QuestLongDescription872");
          }
      }
      public static string QuestLongDescription873
      {
          get
          {
              return Get("QuestLongDescription873");
          }
      }
      public static string QuestLongDescription874
      {
          get
          {
              return Get("QuestLongDescription874");
          }
      }
      public static string QuestLongDescription875
      {
          get
          {
              return Get("QuestLongDescription875");
          }
      }
      public static string QuestLongDescription876
      {
          get
          {
              return Get("QuestLongDescription876");
          }
      }
      /// <summary>
      /// To rename a term in the data, the quoted key here must change to match. Updating the
      /// property name as well keeps name and key identical, at the cost of touching every caller.
      /// </summary>
      public static string QuestLongDescription877
      {
          get
          {
              return Get("QuestLongDescription877");
          }
      }
      public static string QuestLongDescription878
      {
          get
          {
              return Get("QuestLongDescription878");
          }
      }
      public static string QuestLongDescription879
      {
          get
          {
              return Get("QuestLongDescription879");
          }
      }
      /// <summary>
      /// 880 follows 879 on the second digit, '7' against '8'.
      /// </summary>
      public static string QuestLongDescription880
      {
          get
          {
              return Get("QuestLongDescription880");
          }
      }
      public static string QuestLongDescription881
      {
          get
          {
              return Get("QuestLongDescription881");
          }
      }
      public static string QuestLongDescription882
      {
          get
          {
              return Get("QuestLongDescription882");
          }
      }
      public static string QuestLongDescription883
      {
          get
          {
              return Get("QuestLongDescription883");
          }
      }
      public static string QuestLongDescription884
      {
          get
          {
              return Get("QuestLongDescription884");
          }
      }
      /// <summary>
      /// No fallback is coded in any getter. If a language lacks a text for a key, the outcome is
      /// whatever Get returns for it.
      /// </summary>
      public static string QuestLongDescription885
      {
          get
          {
              return Get("QuestLongDescription885");
          }
      }
      /// <summary>
      /// The lookup key is never built at run time; it is fixed per getter, so a read carries no
      /// string concatenation or formatting cost.
      /// </summary>
      public static string QuestLongDescription886
      {
          get
          {
              return Get("QuestLongDescription886");
          }
      }
      public static string QuestLongDescription887
      {
          get
          {
              return Get("QuestLongDescription887");
          }
      }
      public static string QuestLongDescription888
      {
          get
          {
              return Get("QuestLongDescription888");
          }
      }
      public static string QuestLongDescription889
      {
          get
          {
              return Get("QuestLongDescription889");
          }
      }
      /// <summary>
      /// 89 comes after 889. With QuestLongDescription8 shared, the characters '8' and '9' in the
      /// next position put 889 first.
      /// </summary>
      public static string QuestLongDescription89
      {
          get
          {
              return Get("QuestLongDescription89");
          }
      }
      public static string QuestLongDescription890
      {
          get
          {
              return Get("QuestLongDescription890");
          }
      }
      /// <summary>
      /// The string literal is part of the compiled code, so a key change needs a rebuild. Editing
      /// the translation data alone never changes which key a property asks for.
      /// </summary>
      public static string QuestLongDescription891
      {
          get
          {
              return Get("QuestLongDescription891");
          }
      }
      public static string QuestLongDescription892
      {
          get
          {
              return Get("QuestLongDescription892");
          }
      }
      public static string QuestLongDescription893
      {
          get
          {
              return Get("QuestLongDescription893");
          }
      }
      public static string QuestLongDescription894
      {
          get
          {
              return Get("QuestLongDescription894");
          }
      }
      public static string QuestLongDescription895
      {
          get
          {
              return Get("QuestLongDescription895");
          }
      }
      public static string QuestLongDescription896
      {
          get
          {
              return Get("QuestLongDescription896");
          }
      }
      public static string QuestLongDescription897
      {
          get
          {
              return Get("QuestLongDescription897");
          }
      }
      public static string QuestLongDescription898
      {
          get
          {
              return Get("QuestLongDescription898");
          }
      }
      public static string QuestLongDescription899
      {
          get
          {
              return Get("QuestLongDescription899");
          }
      }
      /// <summary>
      /// The name 9 follows 899 on its first digit and leads 90 as its prefix. It is a distinct key
      /// from 90, 900 and every other name starting with 9.
      /// </summary>
      public static string QuestLongDescription9
      {
          get
          {
              return Get("QuestLongDescription9");
          }
      }
      /// <summary>
      /// 90 in turn precedes 900, since a shorter name that begins the longer one sorts first.
      /// </summary>
      public static string QuestLongDescription90
      {
          get
          {
              return Get("QuestLongDescription90");
          }
      }
      /// <summary>
      /// 900 opens the run of three-digit names beginning with 90.
      /// </summary>
      public static string QuestLongDescription900
      {
          get
          {
              return Get("QuestLongDescription900");
          }
      }
      public static string QuestLongDescription901
      {
          get
          {
              return Get("QuestLongDescription901");
          }
      }
      public static string QuestLongDescription902
      {
          get
          {
              return Get("QuestLongDescription902");
          }
      }
      public static string QuestLongDescription903
      {
          get
          {
              return Get("QuestLongDescription903");
          }
      }
      public static string QuestLongDescription904
      {
          get
          {
              return Get("QuestLongDescription904");
          }
      }
      public static string QuestLongDescription905
      {
          get
          {
              return Get("QuestLongDescription905");
          }
      }
      public static string QuestLongDescription906
      {
          get
          {
              return Get("QuestLongDescription906");
          }
      }
      public static string QuestLongDescription907
      {
          get
          {
              return Get("QuestLongDescription907");
          }
      }
      public static string QuestLongDescription908
      {
          get
          {
              return Get("QuestLongDescription908");
          }
      }
      /// <summary>
      /// 91 follows 908. After QuestLongDescription9, the characters '0' and '1' are compared, and
      /// '0' is lower.
      /// </summary>
      public static string QuestLongDescription91
      {
          get
          {
              return Get("QuestLongDescription91");
          }
      }
      /// <summary>
      /// 910 through 919 follow 91, each extending it, and are ordered by their final digit.
      /// </summary>
      public static string QuestLongDescription910
      {
          get
          {
              return Get("QuestLongDescription910");
          }
      }
      public static string QuestLongDescription911
      {
          get
          {
              return Get("QuestLongDescription911");
          }
      }
      public static string QuestLongDescription912
      {
          get
          {
              return Get("QuestLongDescription912");
          }
      }
      public static string QuestLongDescription913
      {
          get
          {
              return Get("QuestLongDescription913");
          }
      }
      public static string QuestLongDescription914
      {
          get
          {
              return Get("QuestLongDescription914");
          }
      }
      public static string QuestLongDescription915
      {
          get
          {
              return Get("QuestLongDescription915");
          }
      }
      public static string QuestLongDescription916
      {
          get
          {
              return Get("QuestLongDescription916");
          }
      }
      public static string QuestLongDescription917
      {
          get
          {
              return Get("QuestLongDescription917");
          }
      }
      public static string QuestLongDescription918
      {
          get
          {
              return Get("QuestLongDescription918");
          }
      }
      public static string QuestLongDescription919
      {
          get
          {
              return Get("QuestLongDescription919");
          }
      }
      /// <summary>
      /// 92 follows 919 on the second digit, '1' against '2', and then leads the 920 run by the
      /// prefix rule.
      /// </summary>
      public static string QuestLongDescription92
      {
          get
          {
              return Get("QuestLongDescription92");
          }
      }
      public static string QuestLongDescription920
      {
          get
          {
              return Get("QuestLongDescription920");
          }
      }
      public static string QuestLongDescription921
      {
          get
          {
              return Get("QuestLongDescription921");
          }
      }
      public static string QuestLongDescription922
      {
          get
          {
              return Get("QuestLongDescription922");
          }
      }
      public static string QuestLongDescription923
      {
          get
          {
              return Get("QuestLongDescription923");
          }
      }
      /// <summary>
      /// The property is a thin name for a key and adds no formatting, trimming or case change, so
      /// what appears on screen is the translation text exactly as Get gives it.
      /// </summary>
      public static string QuestLongDescription924
      {
          get
          {
              return Get("QuestLongDescription924");
          }
      }
      public static string QuestLongDescription925
      {
          get
          {
              return Get("QuestLongDescription925");
          }
      }
      /// <summary>
      /// Values from these properties are plain strings, so comparing two of them compares the
      /// translated texts, which can be equal across different keys.
      /// </summary>
      public static string QuestLongDescription926
      {
          get
          {
              return Get("QuestLongDescription926");
          }
      }
      public static string QuestLongDescription927
      {
          get
          {
              return Get("QuestLongDescription927");
          }
      }
      public static string QuestLongDescription928
      {
          get
          {
              return Get("QuestLongDescription928");
          }
      }
      public static string QuestLongDescription929
      {
          get
          {
              return Get("QuestLongDescription929");
          }
      }
      /// <summary>
      /// 930 follows 929 on the second digit, '2' against '3'.
      /// </summary>
      public static string QuestLongDescription930
      {
          get
          {
              return Get("QuestLongDescription930");
          }
      }
      public static string QuestLongDescription931
      {
          get
          {
              return Get("QuestLongDescription931");
          }
      }
      public static string QuestLongDescription932
      {
          get
          {
              return Get("QuestLongDescription932");
          }
      }
      public static string QuestLongDescription933
      {
          get
          {
              return Get("QuestLongDescription933");
          }
      }
      public static string QuestLongDescription934
      {
          get
          {
              return Get("QuestLongDescription934");
          }
      }
      public static string QuestLongDescription935
      {
          // 935 sits in the run opened at 930, which holds names made of 93 followed by one more
          // digit.
          get
          {
              return Get("QuestLongDescription935");
          }
      }
      public static string QuestLongDescription936
      {
          get
          {
              return Get("QuestLongDescription936");
          }
      }
      public static string QuestLongDescription937
      {
          get
          {
              return Get("QuestLongDescription937");
          }
      }
      public static string QuestLongDescription938
      {
          get
          {
              return Get("QuestLongDescription938");
          }
      }
      public static string QuestLongDescription939
      {
          get
          {
              return Get("QuestLongDescription939");
          }
      }
      /// <summary>
      /// 94 comes after 939 because '3' is lower than '4', and then opens the 940 run as its
      /// prefix.
      /// </summary>
      public static string QuestLongDescription94
      {
          get
          {
              return Get("QuestLongDescription94");
          }
      }
      public static string QuestLongDescription940
      {
          get
          {
              return Get("QuestLongDescription940");
          }
      }
      public static string QuestLongDescription941
      {
          get
          {
              return Get("QuestLongDescription941");
          }
      }
      public static string QuestLongDescription942
      {
          get
          {
              return Get("QuestLongDescription942");
          }
      }
      public static string QuestLongDescription943
      {
          get
          {
              return Get("QuestLongDescription943");
          }
      }
      public static string QuestLongDescription944
      {
          get
          {
              return Get("QuestLongDescription944");
          }
      }
      public static string QuestLongDescription945
      {
          get
          {
              return Get("QuestLongDescription945");
          }
      }
      public static string QuestLongDescription946
      {
          get
          {
              return Get("QuestLongDescription946");
          }
      }
      public static string QuestLongDescription947
      {
          get
          {
              return Get("QuestLongDescription947");
          }
      }
      public static string QuestLongDescription948
      {
          get
          {
              return Get("QuestLongDescription948");
          }
      }
      public static string QuestLongDescription949
      {
          get
          {
              return Get("QuestLongDescription949");
          }
      }
      /// <summary>
      /// 95 follows 949 and precedes 950 by the same two comparisons.
      /// </summary>
      public static string QuestLongDescription95
      {
          get
          {
              return Get("QuestLongDescription95");
          }
      }
      public static string QuestLongDescription950
      {
          get
          {
              return Get("QuestLongDescription950");
          }
      }
      public static string QuestLongDescription951
      {
          get
          {
              return Get("QuestLongDescription951");
          }
      }
      public static string QuestLongDescription952
      {
          get
          {
              return Get("QuestLongDescription952");
          }
      }
      public static string QuestLongDescription953
      {
          get
          {
              return Get("QuestLongDescription953");
          }
      }
      public static string QuestLongDescription954
      {
          get
          {
              return Get("QuestLongDescription954");
          }
      }
      /// <summary>
      /// A getter can be called any number of times with no effect in this code beyond the call to
      /// Get, so reading a description twice to compare it changes nothing here.
      /// </summary>
      public static string QuestLongDescription955
      {
          get
          {
              return Get("QuestLongDescription955");
          }
      }
      public static string QuestLongDescription956
      {
          get
          {
              return Get("QuestLongDescription956");
          }
      }
      public static string QuestLongDescription957
      {
          get
          {
              return Get("QuestLongDescription957");
          }
      }
      public static string QuestLongDescription958
      {
          get
          {
              return Get("QuestLongDescription958");
          }
      }
      public static string QuestLongDescription959
      {
          get
          {
              return Get("QuestLongDescription959");
          }
      }
      /// <summary>
      /// 96 sits between 959 and 960: the second digit decides first, then the prefix rule.
      /// </summary>
      public static string QuestLongDescription96
      {
          get
          {
              return Get("QuestLongDescription96");
          }
      }
      public static string QuestLongDescription960
      {
          get
          {
              return Get("QuestLongDescription960");
          }
      }
      public static string QuestLongDescription961
      {
          get
          {
              return Get("QuestLongDescription961");
          }
      }
      public static string QuestLongDescription962
      {
          get
          {
              return Get("QuestLongDescription962");
          }
      }
      public static string QuestLongDescription963
      {
          get
          {
              return Get("QuestLongDescription963");
          }
      }
      public static string QuestLongDescription964
      {
          get
          {
              return Get("QuestLongDescription964");
          }
      }
      public static string QuestLongDescription965
      {
          get
          {
              return Get("QuestLongDescription965");
          }
      }
      public static string QuestLongDescription966
      {
          get
          {
              return Get("QuestLongDescription966");
          }
      }
      public static string QuestLongDescription967
      {
          get
          {
              return Get("QuestLongDescription967");
          }
      }
      public static string QuestLongDescription968
      {
          get
          {
              return Get("QuestLongDescription968");
          }
      }
      public static string QuestLongDescription969
      {
          get
          {
              return Get("QuestLongDescription969");
          }
      }
      /// <summary>
      /// 97 follows 969 and comes ahead of 970, which begins with it.
      /// </summary>
      public static string QuestLongDescription97
      {
          get
          {
              return Get("QuestLongDescription97");
          }
      }
      public static string QuestLongDescription970
      {
          get
          {
              return Get("QuestLongDescription970");
          }
      }
      public static string QuestLongDescription971
      {
          get
          {
              return Get("QuestLongDescription971");
          }
      }
      public static string QuestLongDescription972
      {
          get
          {
              return Get("QuestLongDescription972");
          }
      }
      public static string QuestLongDescription973
      {
          get
          {
              return Get("QuestLongDescription973");
          }
      }
      public static string QuestLongDescription974
      {
          get
          {
              return Get("QuestLongDescription974");
          }
      }
      public static string QuestLongDescription975
      {
          get
          {
              return Get("QuestLongDescription975");
          }
      }
      public static string QuestLongDescription976
      {
          get
          {
              return Get("QuestLongDescription976");
          }
      }
      public static string QuestLongDescription977
      {
          get
          {
              return Get("QuestLongDescription977");
          }
      }
      public static string QuestLongDescription978
      {
          get
          {
              return Get("QuestLongDescription978");
          }
      }
      public static string QuestLongDescription979
      {
          get
          {
              return Get("QuestLongDescription979");
          }
      }
      /// <summary>
      /// 980 follows 979 on the second digit, '7' against '8'.
      /// </summary>
      public static string QuestLongDescription980
      {
          get
          {
              return Get("QuestLongDescription980");
          }
      }
      public static string QuestLongDescription981
      {
          get
          {
              return Get("QuestLongDescription981");
          }
      }
      public static string QuestLongDescription982
      {
          get
          {
              return Get("QuestLongDescription982");
          }
      }
      public static string QuestLongDescription983
      {
          get
          {
              return Get("QuestLongDescription983");
          }
      }
      public static string QuestLongDescription984
      {
          get
          {
              return Get("QuestLongDescription984");
          }
      }
      /// <summary>
      /// 985 is ordered among its neighbours only by its last digit, since 98 is shared by every
      /// name in this run.
      /// </summary>
      public static string QuestLongDescription985
      {
          get
          {
              return Get("QuestLongDescription985");
          }
      }
      public static string QuestLongDescription986
      {
          get
          {
              return Get("QuestLongDescription986");
          }
      }
      public static string QuestLongDescription987
      {
          get
          {
              return Get("QuestLongDescription987");
          }
      }
      public static string QuestLongDescription988
      {
          get
          {
              return Get("QuestLongDescription988");
          }
      }
      public static string QuestLongDescription989
      {
          get
          {
              return Get("QuestLongDescription989");
          }
      }
      /// <summary>
      /// 990 follows 989 on the second digit, '8' against '9'.
      /// </summary>
      public static string QuestLongDescription990
      {
          get
          {
              return Get("QuestLongDescription990");
          }
      }
      public static string QuestLongDescription991
      {
          get
          {
              return Get("QuestLongDescription991");
          }
      }
      public static string QuestLongDescription992
      {
          get
          {
              return Get("QuestLongDescription992");
          }
      }
      public static string QuestLongDescription993
      {
          get
          {
              return Get("QuestLongDescription993");
          }
      }
      public static string QuestLongDescription994
      {
          get
          {
              return Get("QuestLongDescription994");
          }
      }
      /// <summary>
      /// 995 and its neighbours differ only in the final digit. Everything before it,
      /// QuestLongDescription99, is common to the run.
      /// </summary>
      public static string QuestLongDescription995
      {
          get
          {
              return Get("QuestLongDescription995");
          }
      }
      public static string QuestLongDescription996
      {
          get
          {
              return Get("QuestLongDescription996");
          }
      }
      public static string QuestLongDescription997
      {
          get
          {
              return Get("QuestLongDescription997");
          }
      }
      public static string QuestLongDescription998
      {
          get
          {
              return Get("QuestLongDescription998");
          }
      }
      /// <summary>
      /// 999 is the last long-description key because every later name in text order starts with
      /// QuestShort, and 'L' is lower than 'S' in character order.
      /// </summary>
      public static string QuestLongDescription999
      {
          get
          {
              return Get("QuestLongDescription999");
          }
      }
      /// <summary>
      /// QuestShortDescription1 opens the short entries and comes before 1000, since a name always
      /// sorts ahead of longer names that begin with it.
      /// </summary>
      public static string QuestShortDescription1
      {
          get
          {
              // Short and long terms go through the same Get call, and only the literal prefix
              // tells them apart. Changing the prefix in a key makes a long text appear where a
              // short one is read.
              return Get("QuestShortDescription1");
          }
      }
      /// <summary>
      /// Names of four digits or more follow the same pattern; the number in a key has no size
      /// limit, since it is only text.
      /// </summary>
      public static string QuestShortDescription1000
      {
          get
          {
              return Get("QuestShortDescription1000");
          }
      }
      public static string QuestShortDescription1001
      {
          get
          {
              return Get("QuestShortDescription1001");
          }
      }
      public static string QuestShortDescription1002
      {
          get
          {
              return Get("QuestShortDescription1002");
          }
      }
      public static string QuestShortDescription1003
      {
          get
          {
              return Get("QuestShortDescription1003");
          }
      }
      /// <summary>
      /// Four-digit keys such as 1004 are matched as whole text. 1004 is not a continuation of 100,
      /// and the two would be separate terms.
      /// </summary>
      public static string QuestShortDescription1004
      {
          get
          {
              return Get("QuestShortDescription1004");
          }
      }
      public static string QuestShortDescription1005
      {
          get
          {
              return Get("QuestShortDescription1005");
          }
      }
      public static string QuestShortDescription1006
      {
          get
          {
              return Get("QuestShortDescription1006");
          }
      }
      public static string QuestShortDescription1007
      {
          get
          {
              return Get("QuestShortDescription1007");
          }
      }
      public static string QuestShortDescription1008
      {
          get
          {
              return Get("QuestShortDescription1008");
          }
      }
      /// <summary>
      /// 1009 precedes 101. After QuestShortDescription10, the characters '0' and '1' are compared,
      /// and '0' is lower, so all the four-digit 100x names come first.
      /// </summary>
      public static string QuestShortDescription1009
      {
          get
          {
              return Get("QuestShortDescription1009");
          }
      }
      /// <summary>
      /// 101 then sits directly ahead of 1010 through 1019, which all begin with it.
      /// </summary>
      public static string QuestShortDescription101
      {
          get
          {
              return Get("QuestShortDescription101");
          }
      }
      public static string QuestShortDescription1010
      {
          get
          {
              return Get("QuestShortDescription1010");
          }
      }
      public static string QuestShortDescription1011
      {
          get
          {
              return Get("QuestShortDescription1011");
          }
      }
      public static string QuestShortDescription1012
      {
          get
          {
              return Get("QuestShortDescription1012");
          }
      }
      public static string QuestShortDescription1013
      {
          get
          {
              return Get("QuestShortDescription1013");
          }
      }
      /// <summary>
      /// 1014 sits among 1010 to 1019 by its last digit; all ten share the text
      /// QuestShortDescription101.
      /// </summary>
      public static string QuestShortDescription1014
      {
          get
          {
              return Get("QuestShortDescription1014");
          }
      }
      public static string QuestShortDescription1015
      {
          get
          {
              return Get("QuestShortDescription1015");
          }
      }
      public static string QuestShortDescription1016
      {
          get
          {
              return Get("QuestShortDescription1016");
          }
      }
      public static string QuestShortDescription1017
      {
          get
          {
              return Get("QuestShortDescription1017");
          }
      }
      public static string QuestShortDescription1018
      {
          get
          {
              return Get("QuestShortDescription1018");
          }
      }
      public static string QuestShortDescription1019
      {
          get
          {
              return Get("QuestShortDescription1019");
          }
      }
      /// <summary>
      /// 102 follows 1019 on the third digit, '1' against '2', and leads the 1020 names.
      /// </summary>
      public static string QuestShortDescription102
      {
          get
          {
              return Get("QuestShortDescription102");
          }
      }
      public static string QuestShortDescription1020
      {
          get
          {
              return Get("QuestShortDescription1020");
          }
      }
      /// <summary>
      /// 1020 to 1022 follow 102 by extension and are ordered by their final digit.
      /// </summary>
      public static string QuestShortDescription1021
      {
          get
          {
              return Get("QuestShortDescription1021");
          }
      }
      public static string QuestShortDescription1022
      {
          get
          {
              return Get("QuestShortDescription1022");
          }
      }
      /// <summary>
      /// 103 follows 1022 by comparing the third digits, '2' and '3'. The shorter name comes first
      /// only when it is a prefix of the longer one.
      /// </summary>
      public static string QuestShortDescription103
      {
          get
          {
              return Get("QuestShortDescription103");
          }
      }
      public static string QuestShortDescription104
      {
          get
          {
              return Get("QuestShortDescription104");
          }
      }
      /// <summary>
      /// 106 follows 104 on the third digit, '4' against '6'.
      /// </summary>
      public static string QuestShortDescription106
      {
          get
          {
              return Get("QuestShortDescription106");
          }
      }
      public static string QuestShortDescription107
      {
          get
          {
              return Get("QuestShortDescription107");
          }
      }
      public static string QuestShortDescription108
      {
          get
          {
              return Get("QuestShortDescription108");
          }
      }
      /// <summary>
      /// 11 follows 108 because the second characters are '0' and '1'. Length plays no part until
      /// one name runs out of characters.
      /// </summary>
      public static string QuestShortDescription11
      {
          get
          {
              return Get("QuestShortDescription11");
          }
      }
      /// <summary>
      /// 110 follows 11 as an extension of it and starts the 11x names.
      /// </summary>
      public static string QuestShortDescription110
      {
          get
          {
              return Get("QuestShortDescription110");
          }
      }
      public static string QuestShortDescription111
      {
          get
          {
              return Get("QuestShortDescription111");
          }
      }
      public static string QuestShortDescription112
      {
          get
          {
              return Get("QuestShortDescription112");
          }
      }
      public static string QuestShortDescription113
      {
          get
          {
              return Get("QuestShortDescription113");
          }
      }
      public static string QuestShortDescription114
      {
          get
          {
              return Get("QuestShortDescription114");
          }
      }
      public static string QuestShortDescription116
      {
          get
          {
              return Get("QuestShortDescription116");
          }
      }
      /// <summary>
      /// Short descriptions come through the same single-key getter as long ones, so the length of
      /// the returned text depends only on the translation, not on anything in this code.
      /// </summary>
      public static string QuestShortDescription117
      {
          get
          {
              return Get("QuestShortDescription117");
          }
      }
      public static string QuestShortDescription118
      {
          get
          {
              return Get("QuestShortDescription118");
          }
      }
      public static string QuestShortDescription119
      {
          get
          {
              return Get("QuestShortDescription119");
          }
      }
      /// <summary>
      /// 12 comes after 119 on the second digit and before 120 as its prefix.
      /// </summary>
      public static string QuestShortDescription12
      {
          get
          {
              return Get("QuestShortDescription12");
          }
      }
      public static string QuestShortDescription120
      {
          get
          {
              return Get("QuestShortDescription120");
          }
      }
      /// <summary>
      /// 122 follows 120 on the third digit, '0' against '2'.
      /// </summary>
      public static string QuestShortDescription122
      {
          get
          {
              return Get("QuestShortDescription122");
          }
      }
      public static string QuestShortDescription123
      {
          get
          {
              return Get("QuestShortDescription123");
          }
      }
      /// <summary>
      /// Each quest number from 122 to 128 has its own key here. The property the caller chooses,
      /// not any runtime value, decides which one is fetched.
      /// </summary>
      public static string QuestShortDescription124
      {
          get
          {
              return Get("QuestShortDescription124");
          }
      }
      public static string QuestShortDescription125
      {
          get
          {
              return Get("QuestShortDescription125");
          }
      }
      public static string QuestShortDescription126
      {
          get
          {
              return Get("QuestShortDescription126");
          }
      }
      public static string QuestShortDescription127
      {
          get
          {
              return Get("QuestShortDescription127");
          }
      }
      /// <summary>
      /// QuestShortDescription128 is the last entry in this block and, like every other property
      /// here, forwards its key to Get on each read. Any property added after it must also pass a
      /// literal equal to its own name.
      /// </summary>
      public static string QuestShortDescription128
      {
          get
          {
              return Get("QuestShortDescription128");
          }
      }
    }
}
