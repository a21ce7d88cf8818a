/*
 * Exposes translated interface texts as read-only static properties of ScriptLocalization, one
 * property per localization key. The texts cover quest short descriptions, quest and queue labels,
 * alliance rally screens and notifications, troop tiers, rankings, rating prompts, reconnecting,
 * coupons and referrals. Every getter does the same single step: it passes a fixed key string to
 * Get and returns that result unchanged, so the property name is only a compile-time handle for
 * the key. No getter stores anything, so the properties share no state, can be read in any order
 * and as often as needed, and run a fresh lookup on each read.
 */
using UnityEngine;

namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
        /// <summary>
        /// Each accessor is get-only, so assigning to it does not compile, and its text changes
        /// only through whatever Get reads. The body does no checking: whatever Get hands back for
        /// the key, including null or an empty string, reaches the caller as is. Nothing ties the
        /// key literal to the property name at compile time. A typo inside the quotes still builds
        /// and simply asks Get for a different key.
        /// </summary>
        public static string QuestShortDescription811
        {
            get
            {
                // Example: reading ScriptLocalization.QuestShortDescription811 runs this line at
                // that moment and returns Get's answer for the key QuestShortDescription811.
                // Reading it twice runs two lookups, since no field keeps the first result.
                return (Get("QuestShortDescription811"));
            }
        }
        /// <summary>
        /// The entries run in ordinal order of their key strings, comparing character codes one by
        /// one rather than numeric value. This order only helps a reader find an entry. C# gives
        /// member order no meaning, so a misplaced entry still works, but keeping the order makes
        /// duplicates easy to spot, and a duplicate property name would not compile.
        /// </summary>
        public static string QuestShortDescription812
        {
            get
            {
                return (Get("QuestShortDescription812"));
            }
        }
        public static string QuestShortDescription813
        {
            get
            {
                return (Get("QuestShortDescription813"));
            }
        }
        public static string QuestShortDescription814
        {
            get
            {
                return (Get("QuestShortDescription814"));
            }
        }
        public static string QuestShortDescription815
        {
            get
            {
                return (Get("QuestShortDescription815"));
            }
        }
        public static string QuestShortDescription816
        {
            get
            {
                return (Get("QuestShortDescription816"));
            }
        }
        public static string QuestShortDescription817
        {
            get
            {
                return (Get("QuestShortDescription817"));
            }
        }
        public static string QuestShortDescription818
        {
            get
            {
                return (Get("QuestShortDescription818"));
            }
        }
        public static string QuestShortDescription819
        {
            get
            {
                return (Get("QuestShortDescription819"));
            }
        }
        public static string QuestShortDescription820
        {
            get
            {
                return (Get("QuestShortDescription820"));
            }
        }
        public static string QuestShortDescription821
        {
            get
            {
                return (Get("QuestShortDescription821"));
            }
        }
        public static string QuestShortDescription822
        {
            get
            {
                return (Get("QuestShortDescription822"));
            }
        }
        public static string QuestShortDescription823
        {
            get
            {
                return (Get("QuestShortDescription823"));
            }
        }
        public static string QuestShortDescription824
        {
            get
            {
                return (Get("QuestShortDescription824"));
            }
        }
        public static string QuestShortDescription825
        {
            get
            {
                return (Get("QuestShortDescription825"));
            }
        }
        public static string QuestShortDescription826
        {
            get
            {
                return (Get("QuestShortDescription826"));
            }
        }
        public static string QuestShortDescription827
        {
            get
            {
                return (Get("QuestShortDescription827"));
            }
        }
        public static string QuestShortDescription828
        {
            get
            {
                return (Get("QuestShortDescription828"));
            }
        }
        public static string QuestShortDescription829
        {
            get
            {
                return (Get("QuestShortDescription829"));
            }
        }
        /// <summary>
        /// Key 83 sits between 829 and 830 because of that ordinal comparison. Comparing
        /// QuestShortDescription829 with QuestShortDescription83, the first difference is '2'
        /// against '3', so 829 comes first. QuestShortDescription83 is then a prefix of
        /// QuestShortDescription830, and a prefix sorts before the longer string.
        /// </summary>
        public static string QuestShortDescription83
        {
            get
            {
                // The literal is the full string QuestShortDescription83 with nothing appended. It
                // is a different key from QuestShortDescription830 through 839, even though those
                // keys begin with the same characters.
                return (Get("QuestShortDescription83"));
            }
        }
        public static string QuestShortDescription830
        {
            get
            {
                return (Get("QuestShortDescription830"));
            }
        }
        public static string QuestShortDescription831
        {
            get
            {
                return (Get("QuestShortDescription831"));
            }
        }
        public static string QuestShortDescription832
        {
            get
            {
                return (Get("QuestShortDescription832"));
            }
        }
        public static string QuestShortDescription833
        {
            get
            {
                return (Get("QuestShortDescription833"));
            }
        }
        public static string QuestShortDescription834
        {
            get
            {
                return (Get("QuestShortDescription834"));
            }
        }
        public static string QuestShortDescription835
        {
            get
            {
                return (Get("QuestShortDescription835"));
            }
        }
        public static string QuestShortDescription836
        {
            get
            {
                return (Get("QuestShortDescription836"));
            }
        }
        public static string QuestShortDescription837
        {
            get
            {
                return (Get("QuestShortDescription837"));
            }
        }
        public static string QuestShortDescription838
        {
            get
            {
                return (Get("QuestShortDescription838"));
            }
        }
        public static string QuestShortDescription839
        {
            get
            {
                return (Get("QuestShortDescription839"));
            }
        }
        /// <summary>
        /// Same placement rule one step on: 839 and 84 first differ at '3' against '4', so 839
        /// comes first, and 84 is a prefix of 840, so it comes before 840. A new two-digit key
        /// belongs after every three-digit key whose first two digits are smaller and before its
        /// own three-digit extensions.
        /// </summary>
        public static string QuestShortDescription84
        {
            get
            {
                return (Get("QuestShortDescription84"));
            }
        }
        public static string QuestShortDescription840
        {
            get
            {
                return (Get("QuestShortDescription840"));
            }
        }
        public static string QuestShortDescription841
        {
            get
            {
                return (Get("QuestShortDescription841"));
            }
        }
        public static string QuestShortDescription842
        {
            get
            {
                return (Get("QuestShortDescription842"));
            }
        }
        public static string QuestShortDescription843
        {
            get
            {
                return (Get("QuestShortDescription843"));
            }
        }
        public static string QuestShortDescription844
        {
            get
            {
                return (Get("QuestShortDescription844"));
            }
        }
        public static string QuestShortDescription845
        {
            get
            {
                return (Get("QuestShortDescription845"));
            }
        }
        public static string QuestShortDescription846
        {
            get
            {
                return (Get("QuestShortDescription846"));
            }
        }
        public static string QuestShortDescription847
        {
            get
            {
                return (Get("QuestShortDescription847"));
            }
        }
        public static string QuestShortDescription848
        {
            get
            {
                return (Get("QuestShortDescription848"));
            }
        }
        public static string QuestShortDescription849
        {
            get
            {
                return (Get("QuestShortDescription849"));
            }
        }
        /// <summary>
        /// 849 precedes 85 because '4' is below '5' in the second digit, and 85 precedes 850 as its
        /// prefix. The getter body is the same as for the three-digit keys; only the literal
        /// differs.
        /// </summary>
        public static string QuestShortDescription85
        {
            get
            {
                return (Get("QuestShortDescription85"));
            }
        }
        public static string QuestShortDescription850
        {
            get
            {
                return (Get("QuestShortDescription850"));
            }
        }
        public static string QuestShortDescription851
        {
            get
            {
                return (Get("QuestShortDescription851"));
            }
        }
        public static string QuestShortDescription852
        {
            get
            {
                return (Get("QuestShortDescription852"));
            }
        }
        public static string QuestShortDescription853
        {
            get
            {
                return (Get("QuestShortDescription853"));
            }
        }
        public static string QuestShortDescription854
        {
            get
            {
                return (Get("QuestShortDescription854"));
            }
        }
        public static string QuestShortDescription855
        {
            get
            {
                return (Get("QuestShortDescription855"));
            }
        }
        public static string QuestShortDescription856
        {
            get
            {
                return (Get("QuestShortDescription856"));
            }
        }
        public static string QuestShortDescription857
        {
            get
            {
                return (Get("QuestShortDescription857"));
            }
        }
        public static string QuestShortDescription858
        {
            get
            {
                return (Get("QuestShortDescription858"));
            }
        }
        public static string QuestShortDescription859
        {
            get
            {
                return (Get("QuestShortDescription859"));
            }
        }
        public static string QuestShortDescription86
        {
            get
            {
                return (Get("QuestShortDescription86"));
            }
        }
        public static string QuestShortDescription860
        {
            get
            {
                return (Get("QuestShortDescription860"));
            }
        }
        public static string QuestShortDescription861
        {
            get
            {
                return (Get("QuestShortDescription861"));
            }
        }
        public static string QuestShortDescription862
        {
            get
            {
                return (Get("QuestShortDescription862"));
            }
        }
        public static string QuestShortDescription863
        {
            get
            {
                return (Get("QuestShortDescription863"));
            }
        }
        public static string QuestShortDescription864
        {
            get
            {
                return (Get("QuestShortDescription864"));
            }
        }
        public static string QuestShortDescription865
        {
            get
            {
                return (Get("QuestShortDescription865"));
            }
        }
        public static string QuestShortDescription866
        {
            get
            {
                return (Get("QuestShortDescription866"));
            }
        }
        public static string QuestShortDescription867
        {
            get
            {
                return (Get("QuestShortDescription867"));
            }
        }
        public static string QuestShortDescription868
        {
            get
            {
                return (Get("QuestShortDescription868"));
            }
        }
        public static string QuestShortDescription869
        {
            get
            {
                return (Get("QuestShortDescription869"));
            }
        }
        public static string QuestShortDescription87
        {
            get
            {
                return (Get("QuestShortDescription87"));
            }
        }
        public static string QuestShortDescription870
        {
            get
            {
                return (Get("QuestShortDescription870"));
            }
        }
        public static string QuestShortDescription871
        {
            get
            {
                return (Get("QuestShortDescription871"));
            }
        }
        public static string QuestShortDescription872
        {
            get
            {
                return (Get("QuestShortDescription872"));
            }
        }
        public static string QuestShortDescription873
        {
            get
            {
                return (Get("QuestShortDescription873"));
            }
        }
        public static string QuestShortDescription874
        {
            get
            {
                return (Get("QuestShortDescription874"));
            }
        }
        public static string QuestShortDescription875
        {
            get
            {
                return (Get("QuestShortDescription875"));
            }
        }
        public static string QuestShortDescription876
        {
            get
            {
                return (Get("QuestShortDescription876"));
            }
        }
        public static string QuestShortDescription877
        {
            get
            {
                return (Get("QuestShortDescription877"));
            }
        }
        public static string QuestShortDescription878
        {
            get
            {
                return (Get("QuestShortDescription878"));
            }
        }
        public static string QuestShortDescription879
        {
            get
            {
                return (Get("QuestShortDescription879"));
            }
        }
        public static string QuestShortDescription880
        {
            get
            {
                return (Get("QuestShortDescription880"));
            }
        }
        public static string QuestShortDescription881
        {
            get
            {
                return (Get("QuestShortDescription881"));
            }
        }
        public static string QuestShortDescription882
        {
            get
            {
                return (Get("QuestShortDescription882"));
            }
        }
        public static string QuestShortDescription883
        {
            get
            {
                return (Get("QuestShortDescription883"));
            }
        }
        public static string QuestShortDescription884
        {
            get
            {
                return (Get("QuestShortDescription884"));
            }
        }
        public static string QuestShortDescription885
        {
            get
            {
                return (Get("QuestShortDescription885"));
            }
        }
        public static string QuestShortDescription886
        {
            get
            {
                return (Get("QuestShortDescription886"));
            }
        }
        public static string QuestShortDescription887
        {
            get
            {
                return (Get("QuestShortDescription887"));
            }
        }
        public static string QuestShortDescription888
        {
            get
            {
                return (Get("QuestShortDescription888"));
            }
        }
        public static string QuestShortDescription889
        {
            get
            {
                return (Get("QuestShortDescription889"));
            }
        }
        /// <summary>
        /// Key 89 appears after 889 and before 890. In the second digit '8' is below '9', which
        /// puts 889 first, and 89 is a prefix of 890. If the list is re-sorted by numeric value
        /// instead, this entry moves far from here, so keep character order when editing.
        /// </summary>
        public static string QuestShortDescription89
        {
            get
            {
                return (Get("QuestShortDescription89"));
            }
        }
        public static string QuestShortDescription890
        {
            get
            {
                return (Get("QuestShortDescription890"));
            }
        }
        public static string QuestShortDescription891
        {
            get
            {
                return (Get("QuestShortDescription891"));
            }
        }
        public static string QuestShortDescription892
        {
            get
            {
                return (Get("QuestShortDescription892"));
            }
        }
        public static string QuestShortDescription893
        {
            get
            {
                return (Get("QuestShortDescription893"));
            }
        }
        public static string QuestShortDescription894
        {
            get
            {
                return (Get("QuestShortDescription894"));
            }
        }
        public static string QuestShortDescription895
        {
            get
            {
                return (Get("QuestShortDescription895"));
            }
        }
        public static string QuestShortDescription896
        {
            get
            {
                return (Get("QuestShortDescription896"));
            }
        }
        public static string QuestShortDescription897
        {
            get
            {
                return (Get("QuestShortDescription897"));
            }
        }
        public static string QuestShortDescription898
        {
            get
            {
                return (Get("QuestShortDescription898"));
            }
        }
        public static string QuestShortDescription899
        {
            get
            {
                return (Get("QuestShortDescription899"));
            }
        }
        /// <summary>
        /// The one-digit key QuestShortDescription9 lands after 899 and before 90. At the first
        /// digit after the shared text, '8' sorts below '9'. The key 9 is a prefix of 90 and of
        /// every key from 900 up, and prefixes come first. By numeric value it would precede 811,
        /// which is why it looks out of place here.
        /// </summary>
        public static string QuestShortDescription9
        {
            get
            {
                // The argument is the single-digit literal QuestShortDescription9. Get receives
                // exactly these characters, so this property and QuestShortDescription90 or
                // QuestShortDescription900 request three separate keys.
                return (Get("QuestShortDescription9"));
            }
        }
        /// <summary>
        /// Worked order for the neighbours: 899 &lt; 9 &lt; 90 &lt; 900 when compared as text,
        /// while by value 9 &lt; 90 &lt; 899 &lt; 900. Each of 9 and 90 is a prefix of the next,
        /// and that prefix rule places them here.
        /// </summary>
        public static string QuestShortDescription90
        {
            get
            {
                return (Get("QuestShortDescription90"));
            }
        }
        public static string QuestShortDescription900
        {
            get
            {
                return (Get("QuestShortDescription900"));
            }
        }
        public static string QuestShortDescription901
        {
            get
            {
                return (Get("QuestShortDescription901"));
            }
        }
        public static string QuestShortDescription902
        {
            get
            {
                return (Get("QuestShortDescription902"));
            }
        }
        public static string QuestShortDescription903
        {
            get
            {
                return (Get("QuestShortDescription903"));
            }
        }
        public static string QuestShortDescription904
        {
            get
            {
                return (Get("QuestShortDescription904"));
            }
        }
        public static string QuestShortDescription905
        {
            get
            {
                return (Get("QuestShortDescription905"));
            }
        }
        public static string QuestShortDescription906
        {
            get
            {
                return (Get("QuestShortDescription906"));
            }
        }
        public static string QuestShortDescription907
        {
            get
            {
                return (Get("QuestShortDescription907"));
            }
        }
        public static string QuestShortDescription908
        {
            get
            {
                return (Get("QuestShortDescription908"));
            }
        }
        public static string QuestShortDescription909
        {
            get
            {
                return (Get("QuestShortDescription909"));
            }
        }
        /// <summary>
        /// 909 precedes 91 because the second digits compare '0' against '1', and 91 then precedes
        /// 910 as its prefix. The same pattern repeats for 92, 94, 95, 96 and 97 below.
        /// </summary>
        public static string QuestShortDescription91
        {
            get
            {
                return (Get("QuestShortDescription91"));
            }
        }
        public static string QuestShortDescription910
        {
            get
            {
                return (Get("QuestShortDescription910"));
            }
        }
        public static string QuestShortDescription911
        {
            get
            {
                return (Get("QuestShortDescription911"));
            }
        }
        public static string QuestShortDescription912
        {
            get
            {
                return (Get("QuestShortDescription912"));
            }
        }
        public static string QuestShortDescription913
        {
            get
            {
                return (Get("QuestShortDescription913"));
            }
        }
        public static string QuestShortDescription914
        {
            get
            {
                return (Get("QuestShortDescription914"));
            }
        }
        public static string QuestShortDescription915
        {
            get
            {
                return (Get("QuestShortDescription915"));
            }
        }
        public static string QuestShortDescription916
        {
            get
            {
                return (Get("QuestShortDescription916"));
            }
        }
        public static string QuestShortDescription917
        {
            get
            {
                return (Get("QuestShortDescription917"));
            }
        }
        public static string QuestShortDescription918
        {
            get
            {
                return (Get("QuestShortDescription918"));
            }
        }
        public static string QuestShortDescription919
        {
            get
            {
                return (Get("QuestShortDescription919"));
            }
        }
        public static string QuestShortDescription92
        {
            get
            {
                return (Get("QuestShortDescription92"));
            }
        }
        public static string QuestShortDescription920
        {
            get
            {
                return (Get("QuestShortDescription920"));
            }
        }
        public static string QuestShortDescription921
        {
            get
            {
                return (Get("QuestShortDescription921"));
            }
        }
        public static string QuestShortDescription922
        {
            get
            {
                return (Get("QuestShortDescription922"));
            }
        }
        public static string QuestShortDescription923
        {
            get
            {
                return (Get("QuestShortDescription923"));
            }
        }
        public static string QuestShortDescription924
        {
            get
            {
                return (Get("QuestShortDescription924"));
            }
        }
        public static string QuestShortDescription925
        {
            get
            {
                return (Get("QuestShortDescription925"));
            }
        }
        public static string QuestShortDescription926
        {
            get
            {
                return (Get("QuestShortDescription926"));
            }
        }
        public static string QuestShortDescription927
        {
            get
            {
                return (Get("QuestShortDescription927"));
            }
        }
        public static string QuestShortDescription928
        {
            get
            {
                return (Get("QuestShortDescription928"));
            }
        }
        public static string QuestShortDescription929
        {
            get
            {
                return (Get("QuestShortDescription929"));
            }
        }
        public static string QuestShortDescription930
        {
            get
            {
                return (Get("QuestShortDescription930"));
            }
        }
        public static string QuestShortDescription931
        {
            get
            {
                return (Get("QuestShortDescription931"));
            }
        }
        public static string QuestShortDescription932
        {
            get
            {
                return (Get("QuestShortDescription932"));
            }
        }
        public static string QuestShortDescription933
        {
            get
            {
                return (Get("QuestShortDescription933"));
            }
        }
        public static string QuestShortDescription934
        {
            get
            {
                return (Get("QuestShortDescription934"));
            }
        }
        public static string QuestShortDescription935
        {
            get
            {
                return (Get("QuestShortDescription935"));
            }
        }
        public static string QuestShortDescription936
        {
            get
            {
                return (Get("QuestShortDescription936"));
            }
        }
        public static string QuestShortDescription937
        {
            get
            {
                return (Get("QuestShortDescription937"));
            }
        }
        public static string QuestShortDescription938
        {
            get
            {
                return (Get("QuestShortDescription938"));
            }
        }
        public static string QuestShortDescription939
        {
            get
            {
                return (Get("QuestShortDescription939"));
            }
        }
        /// <summary>
        /// 939 precedes 94 since '3' is below '4', and 94 precedes 940. Each of these short-key
        /// properties costs one Get call per read, exactly like the long-key ones.
        /// </summary>
        public static string QuestShortDescription94
        {
            get
            {
                return (Get("QuestShortDescription94"));
            }
        }
        public static string QuestShortDescription940
        {
            get
            {
                return (Get("QuestShortDescription940"));
            }
        }
        public static string QuestShortDescription941
        {
            get
            {
                return (Get("QuestShortDescription941"));
            }
        }
        public static string QuestShortDescription942
        {
            get
            {
                return (Get("QuestShortDescription942"));
            }
        }
        public static string QuestShortDescription943
        {
            get
            {
                return (Get("QuestShortDescription943"));
            }
        }
        public static string QuestShortDescription944
        {
            get
            {
                return (Get("QuestShortDescription944"));
            }
        }
        public static string QuestShortDescription945
        {
            get
            {
                return (Get("QuestShortDescription945"));
            }
        }
        public static string QuestShortDescription946
        {
            get
            {
                return (Get("QuestShortDescription946"));
            }
        }
        public static string QuestShortDescription947
        {
            get
            {
                return (Get("QuestShortDescription947"));
            }
        }
        public static string QuestShortDescription948
        {
            get
            {
                return (Get("QuestShortDescription948"));
            }
        }
        public static string QuestShortDescription949
        {
            get
            {
                return (Get("QuestShortDescription949"));
            }
        }
        public static string QuestShortDescription95
        {
            get
            {
                return (Get("QuestShortDescription95"));
            }
        }
        public static string QuestShortDescription950
        {
            get
            {
                return (Get("QuestShortDescription950"));
            }
        }
        public static string QuestShortDescription951
        {
            get
            {
                return (Get("QuestShortDescription951"));
            }
        }
        public static string QuestShortDescription952
        {
            get
            {
                return (Get("QuestShortDescription952"));
            }
        }
        public static string QuestShortDescription953
        {
            get
            {
                return (Get("QuestShortDescription953"));
            }
        }
        public static string QuestShortDescription954
        {
            get
            {
                return (Get("QuestShortDescription954"));
            }
        }
        public static string QuestShortDescription955
        {
            get
            {
                return (Get("QuestShortDescription955"));
            }
        }
        public static string QuestShortDescription956
        {
            get
            {
                return (Get("QuestShortDescription956"));
            }
        }
        public static string QuestShortDescription957
        {
            get
            {
                return (Get("QuestShortDescription957"));
            }
        }
        public static string QuestShortDescription958
        {
            get
            {
                return (Get("QuestShortDescription958"));
            }
        }
        public static string QuestShortDescription959
        {
            get
            {
                return (Get("QuestShortDescription959"));
            }
        }
        public static string QuestShortDescription96
        {
            get
            {
                return (Get("QuestShortDescription96"));
            }
        }
        public static string QuestShortDescription960
        {
            get
            {
                return (Get("QuestShortDescription960"));
            }
        }
        public static string QuestShortDescription961
        {
            get
            {
                return (Get("QuestShortDescription961"));
            }
        }
        public static string QuestShortDescription962
        {
            get
            {
                return (Get("QuestShortDescription962"));
            }
        }
        public static string QuestShortDescription963
        {
            get
            {
                return (Get("QuestShortDescription963"));
            }
        }
        public static string QuestShortDescription964
        {
            get
            {
                return (Get("QuestShortDescription964"));
            }
        }
        public static string QuestShortDescription965
        {
            get
            {
                return (Get("QuestShortDescription965"));
            }
        }
        public static string QuestShortDescription966
        {
            get
            {
                return (Get("QuestShortDescription966"));
            }
        }
        public static string QuestShortDescription967
        {
            get
            {
                return (Get("QuestShortDescription967"));
            }
        }
        public static string QuestShortDescription968
        {
            get
            {
                return (Get("QuestShortDescription968"));
            }
        }
        public static string QuestShortDescription969
        {
            get
            {
                return (Get("QuestShortDescription969"));
            }
        }
        public static string QuestShortDescription97
        {
            get
            {
                return (Get("QuestShortDescription97"));
            }
        }
        public static string QuestShortDescription970
        {
            get
            {
                return (Get("QuestShortDescription970"));
            }
        }
        public static string QuestShortDescription971
        {
            get
            {
                return (Get("QuestShortDescription971"));
            }
        }
        public static string QuestShortDescription972
        {
            get
            {
                return (Get("QuestShortDescription972"));
            }
        }
        public static string QuestShortDescription973
        {
            get
            {
                return (Get("QuestShortDescription973"));
            }
        }
        public static string QuestShortDescription974
        {
            get
            {
                return (Get("QuestShortDescription974"));
            }
        }
        public static string QuestShortDescription975
        {
            get
            {
                return (Get("QuestShortDescription975"));
            }
        }
        public static string QuestShortDescription976
        {
            get
            {
                return (Get("QuestShortDescription976"));
            }
        }
        public static string QuestShortDescription977
        {
            get
            {
                return (Get("QuestShortDescription977"));
            }
        }
        public static string QuestShortDescription978
        {
            get
            {
                return (Get("QuestShortDescription978"));
            }
        }
        public static string QuestShortDescription979
        {
            get
            {
                return (Get("QuestShortDescription979"));
            }
        }
        public static string QuestShortDescription980
        {
            get
            {
                return (Get("QuestShortDescription980"));
            }
        }
        public static string QuestShortDescription981
        {
            get
            {
                return (Get("QuestShortDescription981"));
            }
        }
        public static string QuestShortDescription982
        {
            get
            {
                return (Get("QuestShortDescription982"));
            }
        }
        public static string QuestShortDescription983
        {
            get
            {
                return (Get("QuestShortDescription983"));
            }
        }
        public static string QuestShortDescription984
        {
            get
            {
                return (Get("QuestShortDescription984"));
            }
        }
        public static string QuestShortDescription985
        {
            get
            {
                return (Get("QuestShortDescription985"));
            }
        }
        public static string QuestShortDescription986
        {
            get
            {
                return (Get("QuestShortDescription986"));
            }
        }
        public static string QuestShortDescription987
        {
            get
            {
                return (Get("QuestShortDescription987"));
            }
        }
        public static string QuestShortDescription988
        {
            get
            {
                return (Get("QuestShortDescription988"));
            }
        }
        public static string QuestShortDescription989
        {
            get
            {
                return (Get("QuestShortDescription989"));
            }
        }
        public static string QuestShortDescription990
        {
            get
            {
                return (Get("QuestShortDescription990"));
            }
        }
        public static string QuestShortDescription991
        {
            get
            {
                return (Get("QuestShortDescription991"));
            }
        }
        public static string QuestShortDescription992
        {
            get
            {
                return (Get("QuestShortDescription992"));
            }
        }
        public static string QuestShortDescription993
        {
            get
            {
                return (Get("QuestShortDescription993"));
            }
        }
        public static string QuestShortDescription994
        {
            get
            {
                return (Get("QuestShortDescription994"));
            }
        }
        public static string QuestShortDescription995
        {
            get
            {
                return (Get("QuestShortDescription995"));
            }
        }
        public static string QuestShortDescription996
        {
            get
            {
                return (Get("QuestShortDescription996"));
            }
        }
        public static string QuestShortDescription997
        {
            get
            {
                return (Get("QuestShortDescription997"));
            }
        }
        public static string QuestShortDescription998
        {
            get
            {
                return (Get("QuestShortDescription998"));
            }
        }
        /// <summary>
        /// Last of the QuestShortDescription entries in this order. QuestShortDescription999
        /// compares above every other key sharing that prefix, because '9' is the highest digit at
        /// every position.
        /// </summary>
        public static string QuestShortDescription999
        {
            get
            {
                return (Get("QuestShortDescription999"));
            }
        }
        /// <summary>
        /// Quests follows every QuestShortDescription key because, after the shared text Quest, the
        /// uppercase 'S' of QuestShort (code 83) is below the lowercase 's' of Quests (code 115). A
        /// case-insensitive sort would put Quests first instead, since it is shorter than
        /// QuestShortDescription, so keep comparing exact character codes when inserting entries.
        /// </summary>
        public static string Quests
        {
            get
            {
                return (Get("Quests"));
            }
        }

        /// <summary>
        /// QuestsBottomMenu is its own key rather than a reuse of Quests, so the two texts can hold
        /// different translations. It sorts right after Quests because Quests is its prefix.
        /// </summary>
        public static string QuestsBottomMenu
        {
            get
            {
                return (Get("QuestsBottomMenu"));
            }
        }
        /// <summary>
        /// The Queue keys follow the Quests keys because the fifth character 'u' is above 's'.
        /// These getters take no arguments, so they cannot insert a count or a limit. The returned
        /// text is whatever entry each key holds.
        /// </summary>
        public static string QueueAll
        {
            get
            {
                return (Get("QueueAll"));
            }
        }
        public static string QueueHeal
        {
            get
            {
                return (Get("QueueHeal"));
            }
        }
        public static string QueueMax
        {
            get
            {
                return (Get("QueueMax"));
            }
        }
        /// <summary>
        /// QueueMaxMarch is a separate key from QueueMax and comes right after it because QueueMax
        /// is its prefix. Reading one property never reads the other.
        /// </summary>
        public static string QueueMaxMarch
        {
            get
            {
                return (Get("QueueMaxMarch"));
            }
        }
        public static string Rallied
        {
            get
            {
                return (Get("Rallied"));
            }
        }
        /// <summary>
        /// This is the only accessor whose key differs from its name. The key holds a space, which
        /// a C# identifier cannot, so the property uses an underscore while the literal keeps the
        /// space. Renaming the property leaves the lookup unchanged, but changing the literal to
        /// Rallied_Troops would ask Get for a different key. The entry is ordered by the key: after
        /// Rallied, its prefix, and before Rally, since 'i' is below 'y'.
        /// </summary>
        public static string Rallied_Troops
        {
            get
            {
                // The literal must keep the space exactly. Get matches on the string it is given,
                // not on the property name.
                return (Get("Rallied Troops"));
            }
        }
        /// <summary>
        /// The Rally keys that follow come in related sets: a message with a title and sometimes a
        /// subtitle, or a push notification subtitle with ticker text. Each getter is still a
        /// separate lookup. Nothing here fetches a set together or checks that every member of a
        /// set has text.
        /// </summary>
        public static string Rally
        {
            get
            {
                return (Get("Rally"));
            }
        }
        public static string RallyAllianceHomePageMessage
        {
            get
            {
                return (Get("RallyAllianceHomePageMessage"));
            }
        }
        public static string RallyAllianceHomePageTitle
        {
            get
            {
                return (Get("RallyAllianceHomePageTitle"));
            }
        }
        /// <summary>
        /// Subtitle and ticker text for the same push event are two keys. A caller that needs both
        /// reads two properties, which means two Get calls. The Subtitle key sorts before
        /// TickerText because 'S' is below 'T'.
        /// </summary>
        public static string RallyAllianceStartedPushNotificationSubtitle
        {
            get
            {
                return (Get("RallyAllianceStartedPushNotificationSubtitle"));
            }
        }
        public static string RallyAllianceStartedPushNotificationTickerText
        {
            get
            {
                return (Get("RallyAllianceStartedPushNotificationTickerText"));
            }
        }
        /// <summary>
        /// The cancel texts run Message, MessageSubtitle, MessageTitle and then
        /// RallyCancelledOrFinished. After the shared text RallyCancel, uppercase 'M' (77) is below
        /// lowercase 'l' (108), and Message is a prefix of the two longer keys.
        /// </summary>
        public static string RallyCancelMessage
        {
            get
            {
                return (Get("RallyCancelMessage"));
            }
        }
        public static string RallyCancelMessageSubtitle
        {
            get
            {
                return (Get("RallyCancelMessageSubtitle"));
            }
        }
        public static string RallyCancelMessageTitle
        {
            get
            {
                return (Get("RallyCancelMessageTitle"));
            }
        }
        public static string RallyCancelledOrFinished
        {
            get
            {
                return (Get("RallyCancelledOrFinished"));
            }
        }
        /// <summary>
        /// Returns only the translated label for this key. The getter has no parameter, so any
        /// capacity figure shown next to it is not produced here.
        /// </summary>
        public static string RallyCapacity
        {
            get
            {
                return (Get("RallyCapacity"));
            }
        }
        /// <summary>
        /// Same subtitle and ticker pairing as the alliance push keys above, under a different key
        /// stem. The two properties differ only in their last word, so a swap between them compiles
        /// and shows the other entry's text.
        /// </summary>
        public static string RallyCompletedStartedPushNotificationSubtitle
        {
            get
            {
                return (Get("RallyCompletedStartedPushNotificationSubtitle"));
            }
        }
        public static string RallyCompletedStartedPushNotificationTickerText
        {
            get
            {
                return (Get("RallyCompletedStartedPushNotificationTickerText"));
            }
        }
        public static string RallyDefenderMessage
        {
            get
            {
                return (Get("RallyDefenderMessage"));
            }
        }
        public static string RallyFullSlots
        {
            get
            {
                return (Get("RallyFullSlots"));
            }
        }
        /// <summary>
        /// Pop-up pair: the Message key sorts before the Title key because 'M' is below 'T'. That
        /// holds for every Message and Title pair in this list.
        /// </summary>
        public static string RallyJoinAlliancePopUpMessage
        {
            get
            {
                return (Get("RallyJoinAlliancePopUpMessage"));
            }
        }
        public static string RallyJoinAlliancePopUpTitle
        {
            get
            {
                return (Get("RallyJoinAlliancePopUpTitle"));
            }
        }
        /// <summary>
        /// A standalone key with no Title partner. It is read on its own like the rest.
        /// </summary>
        public static string RallyJoinWaitingForPlayersMessage
        {
            get
            {
                return (Get("RallyJoinWaitingForPlayersMessage"));
            }
        }
        public static string RallyLeaderMessage
        {
            get
            {
                return (Get("RallyLeaderMessage"));
            }
        }
        public static string RallyMarchStartedPushNotificationSubtitle
        {
            get
            {
                return (Get("RallyMarchStartedPushNotificationSubtitle"));
            }
        }
        public static string RallyMarchStartedPushNotificationTickerText
        {
            get
            {
                return (Get("RallyMarchStartedPushNotificationTickerText"));
            }
        }
        public static string RallyMembers
        {
            get
            {
                return (Get("RallyMembers"));
            }
        }
        public static string RallyMessage
        {
            get
            {
                return (Get("RallyMessage"));
            }
        }
        public static string RallyMessageSubtitle
        {
            get
            {
                return (Get("RallyMessageSubtitle"));
            }
        }
        public static string RallyMessageTitle
        {
            get
            {
                return (Get("RallyMessageTitle"));
            }
        }
        public static string RallyOwner
        {
            get
            {
                return (Get("RallyOwner"));
            }
        }
        /// <summary>
        /// The four RallyPoint keys follow RallyOwner because 'O' is below 'P'. Within them,
        /// JoinAlliance precedes MoreInformationToolTip, which precedes the NoBuilding pair, by
        /// their first differing letter.
        /// </summary>
        public static string RallyPointJoinAlliance
        {
            get
            {
                return (Get("RallyPointJoinAlliance"));
            }
        }
        public static string RallyPointMoreInformationToolTip
        {
            get
            {
                return (Get("RallyPointMoreInformationToolTip"));
            }
        }
        public static string RallyPointNoBuildingMessage
        {
            get
            {
                return (Get("RallyPointNoBuildingMessage"));
            }
        }
        public static string RallyPointNoBuildingTitle
        {
            get
            {
                return (Get("RallyPointNoBuildingTitle"));
            }
        }
        /// <summary>
        /// Message and MessageTitle are two keys for one event. The title key extends the message
        /// key, so it sorts directly after it.
        /// </summary>
        public static string RallyReinforcementReachedOwnerMessage
        {
            get
            {
                return (Get("RallyReinforcementReachedOwnerMessage"));
            }
        }
        public static string RallyReinforcementReachedOwnerMessageTitle
        {
            get
            {
                return (Get("RallyReinforcementReachedOwnerMessageTitle"));
            }
        }
        /// <summary>
        /// Two near-identical key families differ by one word: RallyStartedAgainstAlly for push
        /// notifications and RallyStartedAgainstAnAlly for in-game messages. Mixing them up still
        /// compiles and returns the other entry. The Ally keys come first since 'l' is below 'n'
        /// after the shared text RallyStartedAgainstA.
        /// </summary>
        public static string RallyStartedAgainstAllyPushNotificationSubtitle
        {
            get
            {
                return (Get("RallyStartedAgainstAllyPushNotificationSubtitle"));
            }
        }
        public static string RallyStartedAgainstAllyPushNotificationTickerText
        {
            get
            {
                return (Get("RallyStartedAgainstAllyPushNotificationTickerText"));
            }
        }
        public static string RallyStartedAgainstAnAllyMessage
        {
            get
            {
                return (Get("RallyStartedAgainstAnAllyMessage"));
            }
        }
        public static string RallyStartedAgainstAnAllyMessageTitle
        {
            get
            {
                return (Get("RallyStartedAgainstAnAllyMessageTitle"));
            }
        }
        public static string RallyStartedAgainstEnemyMessage
        {
            get
            {
                return (Get("RallyStartedAgainstEnemyMessage"));
            }
        }
        public static string RallyStartedAgainstEnemyMessageTitle
        {
            get
            {
                return (Get("RallyStartedAgainstEnemyMessageTitle"));
            }
        }
        /// <summary>
        /// The AgainstYou family has four keys: an in-game message and its title, then a push
        /// subtitle and ticker text. 'M' is below 'P', which puts the message pair first.
        /// </summary>
        public static string RallyStartedAgainstYouMessage
        {
            get
            {
                return (Get("RallyStartedAgainstYouMessage"));
            }
        }
        public static string RallyStartedAgainstYouMessageTitle
        {
            get
            {
                return (Get("RallyStartedAgainstYouMessageTitle"));
            }
        }
        public static string RallyStartedAgainstYouPushNotificationSubtitle
        {
            get
            {
                return (Get("RallyStartedAgainstYouPushNotificationSubtitle"));
            }
        }
        public static string RallyStartedAgainstYouPushNotificationTickerText
        {
            get
            {
                return (Get("RallyStartedAgainstYouPushNotificationTickerText"));
            }
        }
        /// <summary>
        /// RallyStartedMessage and its title sort after every RallyStartedAgainst key because 'A'
        /// is below 'M' at the first differing position.
        /// </summary>
        public static string RallyStartedMessage
        {
            get
            {
                return (Get("RallyStartedMessage"));
            }
        }
        public static string RallyStartedMessageTitle
        {
            get
                    {
                return (Get("RallyStartedMessageTitle"));
            }
        }
        /// <summary>
        /// One key per label. The getter returns the text alone and does not compute or format any
        /// progress value.
        /// </summary>
        public static string RallyStartsProgressBar
        {
            get
            {
                return (Get("RallyStartsProgressBar"));
            }
        }
        public static string RallyTarget
        {
            get
            {
                return (Get("RallyTarget"));
            }
        }
        /// <summary>
        /// Pair for a target without an alliance, again Message before Title. Both are plain
        /// lookups with no condition checked here.
        /// </summary>
        public static string RallyTargetNoAllianceMessage
        {
            get
            {
                return (Get("RallyTargetNoAllianceMessage"));
            }
        }
        public static string RallyTargetNoAllianceTitle
        {
            get
            {
                return (Get("RallyTargetNoAllianceTitle"));
            }
        }
        public static string RallyTime
        {
            get
            {
                return (Get("RallyTime"));
            }
        }
        public static string RallyTimerEndedWaitingMessage
        {
            get
            {
                return (Get("RallyTimerEndedWaitingMessage"));
            }
        }
        /// <summary>
        /// RangedTroops and its four tier keys are five independent entries. These getters take no
        /// tier argument, so choosing a tier at runtime means choosing among the four properties,
        /// and no property here covers a tier above 4.
        /// </summary>
        public static string RangedTroops
        {
            get
            {
                return (Get("RangedTroops"));
            }
        }
        public static string RangedTroopsTier1
        {
            get
            {
                return (Get("RangedTroopsTier1"));
            }
        }
        public static string RangedTroopsTier2
        {
            get
            {
                return (Get("RangedTroopsTier2"));
            }
        }
        public static string RangedTroopsTier3
        {
            get
            {
                return (Get("RangedTroopsTier3"));
            }
        }
        public static string RangedTroopsTier4
        {
            get
            {
                return (Get("RangedTroopsTier4"));
            }
        }

        /// <summary>
        /// The Rank keys follow the RangedTroops keys because 'k' is above 'g' at the fourth
        /// character.
        /// </summary>
        public static string Rank
        {
            get
            {
                return (Get("Rank"));
            }
        }

        /// <summary>
        /// RankChangeDescriptionModal2 is a distinct key, not text derived from this one. Each is a
        /// full lookup of its own literal. Both sort before RankChanged because uppercase 'D' is
        /// below lowercase 'd' after the shared text RankChange.
        /// </summary>
        public static string RankChangeDescriptionModal
        {
            get
            {
                return (Get("RankChangeDescriptionModal"));
            }
        }

        public static string RankChangeDescriptionModal2
        {
            get
            {
                return (Get("RankChangeDescriptionModal2"));
            }
        }

        /// <summary>
        /// RankChanged and RankNotChanged each have a Description partner. All four keys are
        /// fetched separately, and these getters hold no state that records which outcome applies.
        /// </summary>
        public static string RankChanged
        {
            get
            {
                return (Get("RankChanged"));
            }
        }
        public static string RankChangedDescription
        {
            get
            {
                return (Get("RankChangedDescription"));
            }
        }

        public static string RankNotChanged
        {
            get
            {
                return (Get("RankNotChanged"));
            }
        }
        public static string RankNotChangedDescription
        {
            get
            {
                return (Get("RankNotChangedDescription"));
            }
        }
        /// <summary>
        /// RankPrivilegesInfoView precedes RankingAlliances because uppercase 'P' (80) is below
        /// lowercase 'i' (105). Ordinal order always places capitals before lowercase letters at
        /// the same position.
        /// </summary>
        public static string RankPrivilegesInfoView
        {
            get
            {
                return (Get("RankPrivilegesInfoView"));
            }
        }
        /// <summary>
        /// RankingAlliances precedes Rankings since 'A' is below 's' after Ranking. The RankingsX
        /// category labels that follow are ordered by their suffixes: MonstersKilled, Players,
        /// Power, ResourceGather, TroopsKilled.
        /// </summary>
        public static string RankingAlliances
        {
            get
            {
                return (Get("RankingAlliances"));
            }
        }
        public static string Rankings
        {
            get
            {
                return (Get("Rankings"));
            }
        }
        public static string RankingsBottomMenu
        {
            get
            {
                return (Get("RankingsBottomMenu"));
            }
        }
        public static string RankingsMonstersKilled
        {
            get
            {
                return (Get("RankingsMonstersKilled"));
            }
        }
        public static string RankingsPlayers
        {
            get
            {
                return (Get("RankingsPlayers"));
            }
        }
        public static string RankingsPower
        {
            get
            {
                return (Get("RankingsPower"));
            }
        }
        public static string RankingsResourceGather
        {
            get
            {
                return (Get("RankingsResourceGather"));
            }
        }
        public static string RankingsTroopsKilled
        {
            get
            {
                return (Get("RankingsTroopsKilled"));
            }
        }
        /// <summary>
        /// RareDailyQuest follows the Rank keys because 'r' is above 'n' at the third character.
        /// </summary>
        public static string RareDailyQuest
        {
            get
            {
                return (Get("RareDailyQuest"));
            }
        }
        /// <summary>
        /// RateMyAppDescription and RateMyAppDescriptionON are separate entries, and so are
        /// RateMyAppYes and RateMyAppYesON. The suffix is part of the key string. Each member is
        /// fetched independently, and nothing here chooses between them.
        /// </summary>
        public static string RateMyApp
        {
            get
            {
                return (Get("RateMyApp"));
            }
        }
        public static string RateMyAppDescription
        {
            get
            {
                return (Get("RateMyAppDescription"));
            }
        }
        public static string RateMyAppDescriptionON
        {
            get
            {
                return (Get("RateMyAppDescriptionON"));
            }
        }
        /// <summary>
        /// The Later, No and Yes answers are three keys in ordinal order L, N, Y. Reading one has
        /// no effect on the others.
        /// </summary>
        public static string RateMyAppLater
        {
            get
            {
                return (Get("RateMyAppLater"));
            }
        }
        public static string RateMyAppNo
        {
            get
            {
                return (Get("RateMyAppNo"));
            }
        }
        public static string RateMyAppTitle
        {
            get
            {
                return (Get("RateMyAppTitle"));
            }
        }
        public static string RateMyAppYes
        {
            get
            {
                return (Get("RateMyAppYes"));
            }
        }
        public static string RateMyAppYesON
        {
            get
            {
                return (Get("RateMyAppYesON"));
            }
        }
        /// <summary>
        /// RealTime follows the RateMyApp keys because 'e' is above 'a' at the second character.
        /// </summary>
        public static string RealTime
        {
            get
            {
                return (Get("RealTime"));
            }
        }
        public static string RecallTroops
        {
            get
            {
                return (Get("RecallTroops"));
            }
        }
        public static string ReceiveAccessToQuests
        {
            get
            {
                return (Get("ReceiveAccessToQuests"));
            }
        }
        public static string ReceiveFreeGold
        {
            get
            {
                return (Get("ReceiveFreeGold"));
            }
        }
        /// <summary>
        /// The key string is spelled exactly like the property name. Editing the literal changes
        /// which key is requested, so the literal and the store's key have to change together,
        /// while renaming the property alone leaves lookups intact.
        /// </summary>
        public static string ReciepientName
        {
            get
            {
                return (Get("ReciepientName"));
            }
        }
        public static string RecommendedQuest
        {
            get
            {
                return (Get("RecommendedQuest"));
            }
        }
        /// <summary>
        /// Reconnect is a prefix of ReconnectPopupMessage, so it comes first. Both follow
        /// RecommendedQuest because 'm' is below 'n' at the fifth character.
        /// </summary>
        public static string Reconnect
        {
            get
            {
                return (Get("Reconnect"));
            }
        }
        public static string ReconnectPopupMessage
        {
            get
            {
                return (Get("ReconnectPopupMessage"));
            }
        }
        /// <summary>
        /// RedeemCoupon comes after the Rec keys since 'd' is above 'c'. It returns the label only.
        /// </summary>
        public static string RedeemCoupon
        {
            get
            {
                return (Get("RedeemCoupon"));
            }
        }
        public static string ReferralDescriptionText
        {
            get
            {
                return (Get("ReferralDescriptionText"));
            }
        }
        /// <summary>
        /// ReferralIDError and ReferralIDVerified are separate outcome texts. These getters do no
        /// verification themselves; they only return the entry for each key.
        /// </summary>
        public static string ReferralIDError
        {
            get
            {
                return (Get("ReferralIDError"));
            }
        }
        public static string ReferralIDInputPlaceholder
        {
            get
            {
                return (Get("ReferralIDInputPlaceholder"));
            }
        }
        public static string ReferralIDVerified
        {
            get
            {
                return (Get("ReferralIDVerified"));
            }
        }
        public static string ReferralInvites
        {
            get
            {
                return (Get("ReferralInvites"));
            }
        }
        public static string ReferralMenu
        {
            get
            {
                return (Get("ReferralMenu"));
            }
        }
        public static string ReferralRewards
        {
            get
            {
                return (Get("ReferralRewards"));
            }
        }
        /// <summary>
        /// The final entry in key order. Any new key whose string compares above ReferralsTitle
        /// goes below this property.
        /// </summary>
        public static string ReferralsTitle
        {
            get
            {
                return (Get("ReferralsTitle"));
            }
        }
    }
}
