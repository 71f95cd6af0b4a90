/*
 * Exposes a large set of localized strings as static members: each property getter or GetText
 * method asks one shared ResourceManager for a single entry and returns the text for the culture
 * held in resourceCulture. GetResourceManager builds that manager on first use from this class's
 * assembly, using a base name produced by ResourceStrings.rd, and stores it in a static field so
 * later lookups reuse it. SetCulture and GetCulture write and read the one static culture field
 * that every accessor passes to GetString, so a change applies program-wide to all later reads. No
 * entry is cached: each read runs a fresh lookup, and its key is computed again by
 * ResourceStrings.rd each time.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Diagnostics;
using System.Windows.Media.Animation;
using System.Printing;
using System.Windows.Xps;
using System.Windows.Documents.Serialization;
using System.Windows.Xps.Packaging;
using System.Security.Cryptography;
using System.Globalization;
using System.Xml.Serialization;
using System.Net.Mail;
using Microsoft.Win32;

namespace App
{
    /// <summary>
    /// DebuggerNonUserCode makes the debugger step over these members, so stepping into an accessor
    /// returns to the caller instead of stopping inside the getter. All members are static; the
    /// class only groups the lookups.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute(), System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public sealed class LocalizedStrings
    {

        /// <summary>
        /// Created lazily by GetResourceManager. It is never replaced afterwards, because that
        /// method assigns it only while it is still null.
        /// </summary>
        private static System.Resources.ResourceManager resourceManager;

        /// <summary>
        /// Starts as null. While it is null, ResourceManager.GetString uses the calling thread's
        /// CultureInfo.CurrentUICulture, so lookups follow the UI culture until SetCulture stores a
        /// value.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Internal, so code outside this assembly cannot create instances; an instance would carry
        /// no state anyway, since every field is static.
        /// </summary>
        internal LocalizedStrings()
        {
        }

        /// <summary>
        /// Returns the single manager that every accessor in this class reads from. It creates the
        /// manager the first time it is called and returns the stored one after that.
        /// </summary>
        public static System.Resources.ResourceManager GetResourceManager()
        {
            // ReferenceEquals makes this a plain reference test. Only a call made while the field
            // is still null builds a new manager.
            if ((object.ReferenceEquals(resourceManager, null)))
            {
                // The base name is the value ResourceStrings.rd returns for 2130837583. The
                // assembly is the one containing this class, so the neutral resources are searched
                // there, and satellite assemblies next to it are searched for specific cultures.
                System.Resources.ResourceManager manager = new System.Resources.ResourceManager(ResourceStrings.rd(2130837583), typeof(LocalizedStrings).Assembly);
                // Storing the new manager in the static field is what lets later calls skip
                // construction; without it, each lookup would build a fresh manager.
                resourceManager = manager;
            }
            // Every accessor below calls this method first, so the first read of any string
            // triggers construction, whichever member is read.
            return resourceManager;
        }

        /// <summary>
        /// Returns whatever SetCulture last stored, or null if it was never called. A null result
        /// does not mean the invariant culture; it means lookups follow the thread's current UI
        /// culture.
        /// </summary>
        public static System.Globalization.CultureInfo GetCulture()
        {
            return resourceCulture;
        }

        /// <summary>
        /// Replaces the culture used by every later lookup on every thread, because the field is
        /// static and shared. For example, after SetCulture(new CultureInfo("de-DE")) a read tries
        /// de-DE first, then de, then the neutral resources. Passing null returns lookups to
        /// CurrentUICulture.
        /// </summary>
        public static void SetCulture(System.Globalization.CultureInfo culture)
        {
            // The value is not checked here. It only takes effect on the next GetString call, so
            // strings already handed out keep their old language.
            resourceCulture = culture;
        }

        /// <summary>
        /// The number in the name, 2130837594, is the same number passed to rd below. Keep the two
        /// in step if either is edited.
        /// </summary>
        public static string Text2130837594
        {
            get
            {
                // Looks the entry up anew on every read. A SetCulture call between two reads can
                // make them return different text.
                return GetResourceManager().GetString(ResourceStrings.rd(2130837594), resourceCulture);
            }
        }

        /// <summary>
        /// Property form, so XAML can reference it through x:Static, which accepts static
        /// properties and fields but not methods.
        /// </summary>
        public static string Text2130837544
        {
            get
            {
                // If resourceCulture is still null, the thread's CurrentUICulture decides which
                // satellite resources are tried first.
                return GetResourceManager().GetString(ResourceStrings.rd(2130837544), resourceCulture);
            }
        }

        /// <summary>
        /// Reading this before any other member constructs the shared manager through
        /// GetResourceManager.
        /// </summary>
        public static string Text2130837561
        {
            get
            {
                // Returns null rather than throwing when no resource set in the fallback chain
                // contains this key.
                return GetResourceManager().GetString(ResourceStrings.rd(2130837561), resourceCulture);
            }
        }

        /// <summary>
        /// Method form of the same lookup the properties perform. It cannot be used with x:Static;
        /// it has to be called from code.
        /// </summary>
        public static string GetText2130837516()
        {
            // The key is computed by ResourceStrings.rd on each call from 2130837516; it is not
            // kept in a field.
            return GetResourceManager().GetString(ResourceStrings.rd(2130837516), resourceCulture);
        }

        /// <summary>
        /// The property name is a word, but the key comes from rd(2130837529). Renaming the
        /// property does not change which entry is read, and changing the number does.
        /// </summary>
        public static string AcceptanceType
        {
            get
            {
                // Throws InvalidOperationException if the entry exists but holds a non-string
                // object, because ResourceManager.GetString requires a string value.
                return GetResourceManager().GetString(ResourceStrings.rd(2130837529), resourceCulture);
            }
        }

        /// <summary>
        /// Name and argument both carry 2130837742. Callers depend only on the method name, so the
        /// resource behind it can move without touching call sites.
        /// </summary>
        public static string GetText2130837742()
        {
            // MissingManifestResourceException results if neither neutral nor satellite resources
            // can be found for the manager's base name, whichever key is asked for.
            return GetResourceManager().GetString(ResourceStrings.rd(2130837742), resourceCulture);
        }

        /// <summary>
        /// Each call goes through GetResourceManager, so it costs one null check plus one
        /// dictionary-backed lookup inside ResourceManager.
        /// </summary>
        public static string GetText2130837708()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130837708), resourceCulture);
        }

        /// <summary>
        /// Fallback example: with the culture set to fr-CA and the entry present only in fr
        /// resources, the fr text is returned. If only the neutral resources have it, that text is
        /// returned.
        /// </summary>
        public static string GetText2130837727()
        {
            // resourceCulture is read at call time, not captured at class load, so SetCulture
            // affects this method immediately.
            return GetResourceManager().GetString(ResourceStrings.rd(2130837727), resourceCulture);
        }

        /// <summary>
        /// Uses 2130837676 as the rd argument; the same number appears in the method name.
        /// </summary>
        public static string GetText2130837676()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130837676), resourceCulture);
        }

        /// <summary>
        /// Property whose getter has no setter counterpart; the text comes only from the resources
        /// and cannot be assigned through this class.
        /// </summary>
        public static string Text2130837640
        {
            get
            {
                // ResourceManager compares keys case-sensitively unless its IgnoreCase is set, and
                // nothing here sets it, so the key must match the resource name exactly.
                return GetResourceManager().GetString(ResourceStrings.rd(2130837640), resourceCulture);
            }
        }

        /// <summary>
        /// Shares both the manager and the culture with every other member here; nothing about this
        /// lookup is specific to this property except the key.
        /// </summary>
        public static string Text2130837661
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130837661), resourceCulture);
            }
        }

        /// <summary>
        /// The key number 2130837873 is passed unchanged to rd; the getter adds no formatting or
        /// trimming to the returned text.
        /// </summary>
        public static string Text2130837873
        {
            get
            {
                // The result is returned as stored, so any placeholders in the resource text stay
                // unformatted until a caller passes it to string.Format.
                return GetResourceManager().GetString(ResourceStrings.rd(2130837873), resourceCulture);
            }
        }

        /// <summary>
        /// Reading this from several threads at once reads the same static fields; the culture they
        /// see is whichever SetCulture stored last.
        /// </summary>
        public static string Text2130837826
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130837826), resourceCulture);
            }
        }

        /// <summary>
        /// Called as a method, but behaves exactly like the property accessors: no arguments, no
        /// caching, one GetString call.
        /// </summary>
        public static string GetText2130837840()
        {
            // A null culture argument here does not mean the invariant culture; ResourceManager
            // substitutes CurrentUICulture for null.
            return GetResourceManager().GetString(ResourceStrings.rd(2130837840), resourceCulture);
        }

        /// <summary>
        /// Getter for key rd(2130837805). A value already bound in the UI will not change if
        /// SetCulture is called later unless it is read again.
        /// </summary>
        public static string Text2130837805
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130837805), resourceCulture);
            }
        }

        /// <summary>
        /// The number 2130837775 in the name matches the number given to rd, which is how this
        /// method maps to its entry.
        /// </summary>
        public static string GetText2130837775()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130837775), resourceCulture);
        }

        /// <summary>
        /// A getter with no backing field: each read hits the resource manager again.
        /// </summary>
        public static string Text2130837997
        {
            get
            {
                // When the entry is missing from the chosen culture but present in the neutral
                // resources, the neutral text comes back instead of null.
                return GetResourceManager().GetString(ResourceStrings.rd(2130837997), resourceCulture);
            }
        }

        /// <summary>
        /// Key derived from 2130837968. The name carries the same number, so searching the code for
        /// either finds both.
        /// </summary>
        public static string Text2130837968
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130837968), resourceCulture);
            }
        }

        /// <summary>
        /// Method with the same body shape as its neighbours; only the number 2130837933
        /// distinguishes it.
        /// </summary>
        public static string GetText2130837933()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130837933), resourceCulture);
        }

        /// <summary>
        /// For a culture such as es-MX the lookup order is es-MX, then es, then the neutral set
        /// built into this assembly.
        /// </summary>
        public static string Text2130837889
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130837889), resourceCulture);
            }
        }

        /// <summary>
        /// Reading this may be the first call into GetResourceManager, in which case that read also
        /// pays for creating the manager.
        /// </summary>
        public static string Text2130837914
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130837914), resourceCulture);
            }
        }

        /// <summary>
        /// Number 2130839155 appears both in the name and as the rd argument.
        /// </summary>
        public static string Text2130839155
        {
            get
            {
                // The returned string may be null if the key is absent everywhere, so callers that
                // concatenate or measure it should allow for that.
                return GetResourceManager().GetString(ResourceStrings.rd(2130839155), resourceCulture);
            }
        }

        /// <summary>
        /// Static property; it can be bound in XAML with x:Static and read without an instance.
        /// </summary>
        public static string Text2130839114
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130839114), resourceCulture);
            }
        }

        /// <summary>
        /// Key rd(2130839076) is looked up in the culture from resourceCulture, or in
        /// CurrentUICulture when that field is null.
        /// </summary>
        public static string Text2130839076
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130839076), resourceCulture);
            }
        }

        /// <summary>
        /// Each read is independent of the previous one; there is no memo of the last culture or
        /// the last result.
        /// </summary>
        public static string Text2130839095
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130839095), resourceCulture);
            }
        }

        /// <summary>
        /// The getter for 2130839055 shares the manager built on first use; it never creates one of
        /// its own.
        /// </summary>
        public static string Text2130839055
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130839055), resourceCulture);
            }
        }

        /// <summary>
        /// Same lookup pattern as the others; the only per-member data is the number 2130839271.
        /// </summary>
        public static string Text2130839271
        {
            get
            {
                // GetString raises InvalidOperationException if this entry is stored as something
                // other than a string.
                return GetResourceManager().GetString(ResourceStrings.rd(2130839271), resourceCulture);
            }
        }

        /// <summary>
        /// Number in the name and number passed to rd agree at 2130839293.
        /// </summary>
        public static string Text2130839293
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130839293), resourceCulture);
            }
        }

        /// <summary>
        /// After SetCulture(null), this getter goes back to the thread's UI culture on its next
        /// read.
        /// </summary>
        public static string Text2130839253
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130839253), resourceCulture);
            }
        }

        /// <summary>
        /// Reads key rd(2130839203) with no extra processing of the result.
        /// </summary>
        public static string Text2130839203
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130839203), resourceCulture);
            }
        }

        /// <summary>
        /// The culture argument is the shared static field, so two windows showing this text in
        /// different languages cannot do so through this accessor alone.
        /// </summary>
        public static string Text2130839217
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130839217), resourceCulture);
            }
        }

        /// <summary>
        /// Method accessor for 2130839173; call it again after a culture change to pick up the new
        /// text.
        /// </summary>
        public static string GetText2130839173()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130839173), resourceCulture);
        }

        /// <summary>
        /// Property accessor for 2130839393. It stays side-effect free apart from the one-time
        /// manager creation.
        /// </summary>
        public static string Text2130839393
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130839393), resourceCulture);
            }
        }

        /// <summary>
        /// Key derivation and culture choice match every other getter; 2130839419 is the only input
        /// that differs.
        /// </summary>
        public static string Text2130839419
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130839419), resourceCulture);
            }
        }

        /// <summary>
        /// Method form; its result for a given culture is the same as a property would give for the
        /// same key.
        /// </summary>
        public static string GetText2130839372()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130839372), resourceCulture);
        }

        /// <summary>
        /// A key present only in a satellite assembly that fails to load falls back to the neutral
        /// text rather than throwing.
        /// </summary>
        public static string Text2130839331
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130839331), resourceCulture);
            }
        }

        /// <summary>
        /// Number 2130839347 identifies this entry in both the name and the rd call.
        /// </summary>
        public static string GetText2130839347()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130839347), resourceCulture);
        }

        /// <summary>
        /// The word name does not match the key number 2130839304 passed to rd. Searching for the
        /// property name will not locate the resource entry; follow the number instead.
        /// </summary>
        public static string Amount
        {
            get
            {
                // With resourceCulture null and the UI culture en-GB, this read tries en-GB, then
                // en, then the neutral resources.
                return GetResourceManager().GetString(ResourceStrings.rd(2130839304), resourceCulture);
            }
        }

        /// <summary>
        /// Follows Amount in the file but reads its own key, 2130839317; neighbouring members share
        /// no state besides the manager and culture.
        /// </summary>
        public static string GetText2130839317()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130839317), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130839527; a null return means the key was absent from every resource set
        /// tried.
        /// </summary>
        public static string Text2130839527
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130839527), resourceCulture);
            }
        }

        /// <summary>
        /// The name and the rd argument agree at 2130839545.
        /// </summary>
        public static string Text2130839545
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130839545), resourceCulture);
            }
        }

        /// <summary>
        /// Reading this property never alters resourceCulture or the manager; it only consults
        /// them.
        /// </summary>
        public static string Text2130839493
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130839493), resourceCulture);
            }
        }

        /// <summary>
        /// Method form for 2130839458. Every call repeats the lookup, so results follow culture
        /// changes immediately.
        /// </summary>
        public static string GetText2130839458()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130839458), resourceCulture);
        }

        /// <summary>
        /// Key rd(2130839487); resolved against the shared culture at the moment of reading.
        /// </summary>
        public static string Text2130839487
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130839487), resourceCulture);
            }
        }

        /// <summary>
        /// Its number 2130858943 lies well apart from the numbers around it. The number alone picks
        /// the entry, so placement in the file has no effect.
        /// </summary>
        public static string Text2130858943
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130858943), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130839442; same fallback rules as the other accessors.
        /// </summary>
        public static string Text2130839442
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130839442), resourceCulture);
            }
        }

        /// <summary>
        /// Number 2130838633 in both the name and the argument.
        /// </summary>
        public static string Text2130838633
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130838633), resourceCulture);
            }
        }

        /// <summary>
        /// The name is a word, but the key comes from rd(2130838648). Renaming the property leaves
        /// the entry unchanged.
        /// </summary>
        public static string AssignedTo
        {
            get
            {
                // Uses the shared culture; after SetCulture with a culture that has no satellite
                // resources, this still returns the neutral text.
                return GetResourceManager().GetString(ResourceStrings.rd(2130838648), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130838601. The string is fetched, not built, so the getter performs no
        /// concatenation or formatting.
        /// </summary>
        public static string Text2130838601
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130838601), resourceCulture);
            }
        }

        /// <summary>
        /// Key rd(2130838621), read through the manager that GetResourceManager created on first
        /// use.
        /// </summary>
        public static string Text2130838621
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130838621), resourceCulture);
            }
        }

        /// <summary>
        /// Returns the entry for 2130838568 in the active culture, or null if no resource set has
        /// it.
        /// </summary>
        public static string Text2130838568
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130838568), resourceCulture);
            }
        }

        /// <summary>
        /// Method form of the lookup for 2130838581; it has no parameters, so the culture can only
        /// be changed through SetCulture.
        /// </summary>
        public static string GetText2130838581()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130838581), resourceCulture);
        }

        /// <summary>
        /// The name and the rd argument are both 2130838543.
        /// </summary>
        public static string GetText2130838543()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130838543), resourceCulture);
        }

        /// <summary>
        /// Method accessor whose result may change between calls if another thread calls SetCulture
        /// in between.
        /// </summary>
        public static string GetText2130838767()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130838767), resourceCulture);
        }

        /// <summary>
        /// Property for key rd(2130838730); usable from XAML through x:Static.
        /// </summary>
        public static string Text2130838730
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130838730), resourceCulture);
            }
        }

        /// <summary>
        /// GetText method for 2130838689; equivalent to a property getter but invoked as a call.
        /// </summary>
        public static string GetText2130838689()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130838689), resourceCulture);
        }

        /// <summary>
        /// Key number 2130838718; as elsewhere, the text is looked up fresh on each read.
        /// </summary>
        public static string Text2130838718
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130838718), resourceCulture);
            }
        }

        /// <summary>
        /// Reads rd(2130838683). A non-string resource under this key makes GetString throw
        /// InvalidOperationException.
        /// </summary>
        public static string GetText2130838683()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130838683), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130838907 that follows the fallback chain from the specific culture down to
        /// the neutral resources.
        /// </summary>
        public static string Text2130838907
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130838907), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130838867. When resourceCulture is null, the result depends on the calling
        /// thread's CurrentUICulture.
        /// </summary>
        public static string GetText2130838867()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130838867), resourceCulture);
        }

        /// <summary>
        /// Number 2130838830 appears both in the name and as the argument.
        /// </summary>
        public static string Text2130838830
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130838830), resourceCulture);
            }
        }

        /// <summary>
        /// Key rd(2130838793); the first read in a process also triggers creation of the shared
        /// manager.
        /// </summary>
        public static string Text2130838793
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130838793), resourceCulture);
            }
        }

        /// <summary>
        /// Method accessor for 2130839008; returns null for a key present in no resource set.
        /// </summary>
        public static string GetText2130839008()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130839008), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130839032; no field stores its result between reads.
        /// </summary>
        public static string Text2130839032
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130839032), resourceCulture);
            }
        }

        /// <summary>
        /// Looks up rd(2130838995) under the culture held in the static field.
        /// </summary>
        public static string Text2130838995
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130838995), resourceCulture);
            }
        }

        /// <summary>
        /// The name and argument agree at 2130838951.
        /// </summary>
        public static string Text2130838951
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130838951), resourceCulture);
            }
        }

        /// <summary>
        /// Method form for 2130838974; repeated calls repeat the lookup.
        /// </summary>
        public static string GetText2130838974()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130838974), resourceCulture);
        }

        /// <summary>
        /// Property accessor for 2130838936; usable through x:Static.
        /// </summary>
        public static string Text2130838936
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130838936), resourceCulture);
            }
        }

        /// <summary>
        /// Key number 2130852465; it belongs to a range that continues for many members below,
        /// though only the number itself matters to the lookup.
        /// </summary>
        public static string Text2130852465
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852465), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130852426; its result follows the shared culture.
        /// </summary>
        public static string GetText2130852426()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130852426), resourceCulture);
        }

        /// <summary>
        /// Word-named property whose key number is 2130852442. The name gives no link to the
        /// number, so keep the two together when editing.
        /// </summary>
        public static string BottomMargin
        {
            get
            {
                // Reads through the shared manager with resourceCulture, falling back to
                // CurrentUICulture when the field is null.
                return GetResourceManager().GetString(ResourceStrings.rd(2130852442), resourceCulture);
            }
        }

        /// <summary>
        /// Method form; the number 2130852397 in the name matches the rd argument.
        /// </summary>
        public static string GetText2130852397()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130852397), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130852414; null comes back if no resource set contains the key.
        /// </summary>
        public static string Text2130852414
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852414), resourceCulture);
            }
        }

        /// <summary>
        /// Key rd(2130852363); the result is returned unchanged.
        /// </summary>
        public static string Text2130852363
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852363), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130852383 with the same body as its neighbours.
        /// </summary>
        public static string Text2130852383
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852383), resourceCulture);
            }
        }

        /// <summary>
        /// Number 2130852599 in both places.
        /// </summary>
        public static string Text2130852599
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852599), resourceCulture);
            }
        }

        /// <summary>
        /// Method accessor for 2130852559; it cannot be used with x:Static.
        /// </summary>
        public static string GetText2130852559()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130852559), resourceCulture);
        }

        /// <summary>
        /// Property for 2130852575; reading it after SetCulture returns text for the new culture.
        /// </summary>
        public static string Text2130852575
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852575), resourceCulture);
            }
        }

        /// <summary>
        /// Key rd(2130852528), read with the shared culture.
        /// </summary>
        public static string Text2130852528
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852528), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130852487; each call performs a full ResourceManager lookup.
        /// </summary>
        public static string GetText2130852487()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130852487), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading key rd(2130852508); the name and the number are independent.
        /// </summary>
        public static string Category
        {
            get
            {
                // If the active culture's satellite lacks this key, the neutral text is returned,
                // so a partly translated satellite still yields a string.
                return GetResourceManager().GetString(ResourceStrings.rd(2130852508), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130852715.
        /// </summary>
        public static string Text2130852715
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852715), resourceCulture);
            }
        }

        /// <summary>
        /// Key number 2130856815 sits apart from its neighbours' numbers; ordering in the file
        /// plays no part in the lookup.
        /// </summary>
        public static string Text2130856815
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130856815), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130852735; it reads the static culture at the moment of the call.
        /// </summary>
        public static string Text2130852735
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852735), resourceCulture);
            }
        }

        /// <summary>
        /// Number 2130852700 appears in both the name and the argument.
        /// </summary>
        public static string Text2130852700
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852700), resourceCulture);
            }
        }

        /// <summary>
        /// Method form for 2130852661; it returns null for a missing key.
        /// </summary>
        public static string GetText2130852661()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130852661), resourceCulture);
        }

        /// <summary>
        /// Property accessor for rd(2130852623).
        /// </summary>
        public static string Text2130852623
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852623), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130852838; the shared manager is created here if no earlier read has done
        /// so.
        /// </summary>
        public static string Text2130852838
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852838), resourceCulture);
            }
        }

        /// <summary>
        /// Key number 2130852850; the same pattern as the getters around it.
        /// </summary>
        public static string Text2130852850
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852850), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130852809); renaming it leaves the looked-up entry
        /// unchanged.
        /// </summary>
        public static string CodeName
        {
            get
            {
                // Resolved under resourceCulture when that is set, otherwise under the thread's UI
                // culture.
                return GetResourceManager().GetString(ResourceStrings.rd(2130852809), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130852824; call it again after SetCulture to get the text for the new
        /// culture.
        /// </summary>
        public static string GetText2130852824()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130852824), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130852780.
        /// </summary>
        public static string Text2130852780
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852780), resourceCulture);
            }
        }

        /// <summary>
        /// Number 2130852798 used as both name suffix and rd argument.
        /// </summary>
        public static string Text2130852798
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852798), resourceCulture);
            }
        }

        /// <summary>
        /// Property for rd(2130852748); it performs no caching.
        /// </summary>
        public static string Text2130852748
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852748), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property whose key is rd(2130851936); the number, not the name, selects the
        /// entry.
        /// </summary>
        public static string CommissionAmount
        {
            get
            {
                // Returns the stored text for the active culture; a non-string value under this
                // key makes GetString throw.
                return GetResourceManager().GetString(ResourceStrings.rd(2130851936), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130851959, following CommissionAmount in the file but reading an unrelated
        /// key.
        /// </summary>
        public static string GetText2130851959()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130851959), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130851915.
        /// </summary>
        public static string Text2130851915
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851915), resourceCulture);
            }
        }

        /// <summary>
        /// Key rd(2130851873), looked up under the shared static culture.
        /// </summary>
        public static string Text2130851873
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851873), resourceCulture);
            }
        }

        /// <summary>
        /// Number 2130851899 in both the name and the argument.
        /// </summary>
        public static string Text2130851899
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851899), resourceCulture);
            }
        }

        /// <summary>
        /// Property for 2130851856; the result is null if the key is missing everywhere.
        /// </summary>
        public static string Text2130851856
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851856), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130852068; each read repeats the lookup.
        /// </summary>
        public static string Text2130852068
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852068), resourceCulture);
            }
        }

        /// <summary>
        /// Key number 2130852086; usable from XAML through x:Static.
        /// </summary>
        public static string Text2130852086
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852086), resourceCulture);
            }
        }

        /// <summary>
        /// Key number 2130841562 stands apart from the surrounding numbers; only the number chooses
        /// the entry.
        /// </summary>
        public static string Text2130841562
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130841562), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130852041.
        /// </summary>
        public static string Text2130852041
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852041), resourceCulture);
            }
        }

        /// <summary>
        /// Method form for 2130852011.
        /// </summary>
        public static string GetText2130852011()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130852011), resourceCulture);
        }

        /// <summary>
        /// Property for rd(2130851970); no per-property state.
        /// </summary>
        public static string Text2130851970
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851970), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130852200; the result follows culture changes on the next read.
        /// </summary>
        public static string Text2130852200
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852200), resourceCulture);
            }
        }

        /// <summary>
        /// Number 2130852160 matches between name and argument.
        /// </summary>
        public static string Text2130852160
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852160), resourceCulture);
            }
        }

        /// <summary>
        /// Method accessor for 2130852130; callers see the current culture's text at each call.
        /// </summary>
        public static string GetText2130852130()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130852130), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130852156.
        /// </summary>
        public static string Text2130852156
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852156), resourceCulture);
            }
        }

        /// <summary>
        /// Key rd(2130852115).
        /// </summary>
        public static string Text2130852115
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852115), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130852335); the name carries no number, so look at the
        /// getter body to find its key.
        /// </summary>
        public static string Completed
        {
            get
            {
                // With resourceCulture null and CurrentUICulture set to a culture without
                // satellites, the neutral text for this key is returned.
                return GetResourceManager().GetString(ResourceStrings.rd(2130852335), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130852351.
        /// </summary>
        public static string GetText2130852351()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130852351), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130852312; reading it never changes any shared state once the manager
        /// exists.
        /// </summary>
        public static string Text2130852312
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852312), resourceCulture);
            }
        }

        /// <summary>
        /// Number 2130852275 in both places.
        /// </summary>
        public static string Text2130852275
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852275), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property whose key number 2130856844 lies outside the range of its
        /// neighbours; only the number determines the entry.
        /// </summary>
        public static string Contact
        {
            get
            {
                // Looked up through the same shared manager and culture as every other accessor.
                return GetResourceManager().GetString(ResourceStrings.rd(2130856844), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130852233.
        /// </summary>
        public static string Text2130852233
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852233), resourceCulture);
            }
        }

        /// <summary>
        /// Key rd(2130853473).
        /// </summary>
        public static string Text2130853473
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130853473), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130853492; null when no resource set has this key.
        /// </summary>
        public static string Text2130853492
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130853492), resourceCulture);
            }
        }

        /// <summary>
        /// Number 2130853451 in both the name and the argument.
        /// </summary>
        public static string Text2130853451
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130853451), resourceCulture);
            }
        }

        /// <summary>
        /// Property for 2130853413.
        /// </summary>
        public static string Text2130853413
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130853413), resourceCulture);
            }
        }

        /// <summary>
        /// Method form for 2130853428.
        /// </summary>
        public static string GetText2130853428()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130853428), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130853383); the number and the name are independent.
        /// </summary>
        public static string ContactType
        {
            get
            {
                // This text is fetched fresh, so a language switch shows up the next time the
                // property is read.
                return GetResourceManager().GetString(ResourceStrings.rd(2130853383), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130853401.
        /// </summary>
        public static string GetText2130853401()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130853401), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130853616); it returns a single string like every other
        /// accessor, with no splitting or parsing here.
        /// </summary>
        public static string ContactTypeList
        {
            get
            {
                // Any structure inside this string is left for callers to interpret; the getter
                // returns it exactly as stored.
                return GetResourceManager().GetString(ResourceStrings.rd(2130853616), resourceCulture);
            }
        }

        /// <summary>
        /// Key number 2130857106; its place in the file has no bearing on the lookup.
        /// </summary>
        public static string Text2130857106
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130857106), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130853574.
        /// </summary>
        public static string GetText2130853574()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130853574), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130853541.
        /// </summary>
        public static string Text2130853541
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130853541), resourceCulture);
            }
        }

        /// <summary>
        /// Number 2130853559 used for both name and key.
        /// </summary>
        public static string Text2130853559
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130853559), resourceCulture);
            }
        }

        /// <summary>
        /// Property for rd(2130853515).
        /// </summary>
        public static string Text2130853515
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130853515), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130853729; it cannot be bound with x:Static.
        /// </summary>
        public static string GetText2130853729()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130853729), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130853746.
        /// </summary>
        public static string Text2130853746
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130853746), resourceCulture);
            }
        }

        /// <summary>
        /// Method form for 2130853705; each call performs a new lookup.
        /// </summary>
        public static string GetText2130853705()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130853705), resourceCulture);
        }

        /// <summary>
        /// Key rd(2130853727).
        /// </summary>
        public static string Text2130853727
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130853727), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130853682.
        /// </summary>
        public static string GetText2130853682()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130853682), resourceCulture);
        }

        /// <summary>
        /// Method for 2130853634; resolved with the shared culture.
        /// </summary>
        public static string GetText2130853634()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130853634), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130853650.
        /// </summary>
        public static string Text2130853650
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130853650), resourceCulture);
            }
        }

        /// <summary>
        /// Number 2130853869 in both places.
        /// </summary>
        public static string Text2130853869
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130853869), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130853825.
        /// </summary>
        public static string GetText2130853825()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130853825), resourceCulture);
        }

        /// <summary>
        /// Method for 2130853852; null if the key is absent from every resource set.
        /// </summary>
        public static string GetText2130853852()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130853852), resourceCulture);
        }

        /// <summary>
        /// Method for 2130853767.
        /// </summary>
        public static string GetText2130853767()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130853767), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130852972.
        /// </summary>
        public static string Text2130852972
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852972), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130852987.
        /// </summary>
        public static string GetText2130852987()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130852987), resourceCulture);
        }

        /// <summary>
        /// Key rd(2130852946).
        /// </summary>
        public static string Text2130852946
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852946), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130852902). It returns text from the resources only and
        /// holds no stock data of its own.
        /// </summary>
        public static string CurrentStock
        {
            get
            {
                // The culture used is the shared field, falling back to CurrentUICulture when that
                // field is null.
                return GetResourceManager().GetString(ResourceStrings.rd(2130852902), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130852921.
        /// </summary>
        public static string Text2130852921
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852921), resourceCulture);
            }
        }

        /// <summary>
        /// Number 2130852881 matched between name and argument.
        /// </summary>
        public static string Text2130852881
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130852881), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130853097.
        /// </summary>
        public static string Text2130853097
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130853097), resourceCulture);
            }
        }

        /// <summary>
        /// Key rd(2130853113).
        /// </summary>
        public static string Text2130853113
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130853113), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130853071.
        /// </summary>
        public static string Text2130853071
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130853071), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130853028). The result is a string from the resources,
        /// not a date value, and depends only on the culture.
        /// </summary>
        public static string Date
        {
            get
            {
                // No date formatting happens here; GetString returns the stored text as is.
                return GetResourceManager().GetString(ResourceStrings.rd(2130853028), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130853039.
        /// </summary>
        public static string Text2130853039
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130853039), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130853055.
        /// </summary>
        public static string GetText2130853055()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130853055), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130853219.
        /// </summary>
        public static string Text2130853219
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130853219), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130853240.
        /// </summary>
        public static string GetText2130853240()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130853240), resourceCulture);
        }

        /// <summary>
        /// Method for 2130853212; the number appears in both places.
        /// </summary>
        public static string GetText2130853212()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130853212), resourceCulture);
        }

        /// <summary>
        /// Method for 2130853183.
        /// </summary>
        public static string GetText2130853183()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130853183), resourceCulture);
        }

        /// <summary>
        /// Method for 2130853347; each call consults the shared manager again.
        /// </summary>
        public static string GetText2130853347()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130853347), resourceCulture);
        }

        /// <summary>
        /// Method for 2130853318.
        /// </summary>
        public static string GetText2130853318()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130853318), resourceCulture);
        }

        /// <summary>
        /// Method for 2130853290.
        /// </summary>
        public static string GetText2130853290()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130853290), resourceCulture);
        }

        /// <summary>
        /// Method for 2130853261.
        /// </summary>
        public static string GetText2130853261()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130853261), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130850413.
        /// </summary>
        public static string Text2130850413
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130850413), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130850427.
        /// </summary>
        public static string GetText2130850427()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850427), resourceCulture);
        }

        /// <summary>
        /// Method for 2130850398.
        /// </summary>
        public static string GetText2130850398()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850398), resourceCulture);
        }

        /// <summary>
        /// Method for 2130850366; it returns null if the key is missing.
        /// </summary>
        public static string GetText2130850366()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850366), resourceCulture);
        }

        /// <summary>
        /// Method for 2130850532.
        /// </summary>
        public static string GetText2130850532()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850532), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130850557.
        /// </summary>
        public static string Text2130850557
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130850557), resourceCulture);
            }
        }

        /// <summary>
        /// Key rd(2130850514).
        /// </summary>
        public static string Text2130850514
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130850514), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130850477.
        /// </summary>
        public static string GetText2130850477()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850477), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130850491.
        /// </summary>
        public static string Text2130850491
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130850491), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130850451.
        /// </summary>
        public static string GetText2130850451()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850451), resourceCulture);
        }

        /// <summary>
        /// Method for 2130850668.
        /// </summary>
        public static string GetText2130850668()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850668), resourceCulture);
        }

        /// <summary>
        /// Method for 2130850682.
        /// </summary>
        public static string GetText2130850682()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850682), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130850647.
        /// </summary>
        public static string Text2130850647
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130850647), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130850609.
        /// </summary>
        public static string Text2130850609
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130850609), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130850575.
        /// </summary>
        public static string GetText2130850575()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850575), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130850789); renaming it does not change the entry it
        /// reads.
        /// </summary>
        public static string Description
        {
            get
            {
                // Returns the active culture's text, or the neutral text if the specific culture
                // lacks this key.
                return GetResourceManager().GetString(ResourceStrings.rd(2130850789), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130850807.
        /// </summary>
        public static string GetText2130850807()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850807), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130850766.
        /// </summary>
        public static string Text2130850766
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130850766), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130850725.
        /// </summary>
        public static string GetText2130850725()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850725), resourceCulture);
        }

        /// <summary>
        /// Method for 2130850744.
        /// </summary>
        public static string GetText2130850744()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850744), resourceCulture);
        }

        /// <summary>
        /// Method for 2130850705.
        /// </summary>
        public static string GetText2130850705()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850705), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130849892); it returns text only and performs no
        /// calculation.
        /// </summary>
        public static string Discount
        {
            get
            {
                // Looked up under the shared culture; the result is null if the key is in no
                // resource set.
                return GetResourceManager().GetString(ResourceStrings.rd(2130849892), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849907.
        /// </summary>
        public static string Text2130849907
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849907), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849863.
        /// </summary>
        public static string Text2130849863
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849863), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130849882), a number close to Discount's 2130849892; the
        /// two are still separate entries.
        /// </summary>
        public static string DiscountRate
        {
            get
            {
                // The lookup is case-sensitive on the key, since the manager's IgnoreCase is never
                // set here.
                return GetResourceManager().GetString(ResourceStrings.rd(2130849882), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849837.
        /// </summary>
        public static string Text2130849837
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849837), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849801.
        /// </summary>
        public static string Text2130849801
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849801), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849815.
        /// </summary>
        public static string Text2130849815
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849815), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130850035.
        /// </summary>
        public static string GetText2130850035()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850035), resourceCulture);
        }

        /// <summary>
        /// Method for 2130850002.
        /// </summary>
        public static string GetText2130850002()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850002), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130849974).
        /// </summary>
        public static string DisplayName
        {
            get
            {
                // Like every accessor here, it reads the static culture at call time rather than a
                // value captured earlier.
                return GetResourceManager().GetString(ResourceStrings.rd(2130849974), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130849928.
        /// </summary>
        public static string GetText2130849928()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130849928), resourceCulture);
        }

        /// <summary>
        /// Method for 2130849949.
        /// </summary>
        public static string GetText2130849949()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130849949), resourceCulture);
        }

        /// <summary>
        /// Method for 2130850162.
        /// </summary>
        public static string GetText2130850162()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850162), resourceCulture);
        }

        /// <summary>
        /// Method for 2130850125.
        /// </summary>
        public static string GetText2130850125()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850125), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130850090); it yields a string from the resources, not
        /// an amount.
        /// </summary>
        public static string DueAmount
        {
            get
            {
                // A non-string entry stored under this key would make GetString throw
                // InvalidOperationException.
                return GetResourceManager().GetString(ResourceStrings.rd(2130850090), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130850106.
        /// </summary>
        public static string Text2130850106
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130850106), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130850063).
        /// </summary>
        public static string DueDate
        {
            get
            {
                // With resourceCulture null, the thread's UI culture picks the satellite searched
                // first.
                return GetResourceManager().GetString(ResourceStrings.rd(2130850063), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130850077). It shares nothing with DueDate beyond the
        /// manager and culture all members use.
        /// </summary>
        public static string DueDateGracePeriod
        {
            get
            {
                // The result is plain text; no period or number is parsed from it here.
                return GetResourceManager().GetString(ResourceStrings.rd(2130850077), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130850294.
        /// </summary>
        public static string Text2130850294
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130850294), resourceCulture);
            }
        }

        /// <summary>
        /// Key number 2130863314 lies apart from the numbers around it; the lookup depends on the
        /// number alone.
        /// </summary>
        public static string Text2130863314
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130863314), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130850249.
        /// </summary>
        public static string GetText2130850249()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850249), resourceCulture);
        }

        /// <summary>
        /// Method for 2130850270.
        /// </summary>
        public static string GetText2130850270()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850270), resourceCulture);
        }

        /// <summary>
        /// Method for 2130850224.
        /// </summary>
        public static string GetText2130850224()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850224), resourceCulture);
        }

        /// <summary>
        /// Method for 2130850187.
        /// </summary>
        public static string GetText2130850187()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850187), resourceCulture);
        }

        /// <summary>
        /// Method for 2130851431.
        /// </summary>
        public static string GetText2130851431()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130851431), resourceCulture);
        }

        /// <summary>
        /// Method for 2130851394.
        /// </summary>
        public static string GetText2130851394()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130851394), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130851416); it returns text, not a time span.
        /// </summary>
        public static string Duration
        {
            get
            {
                // Fetched anew at every read, so it follows SetCulture immediately.
                return GetResourceManager().GetString(ResourceStrings.rd(2130851416), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130851367.
        /// </summary>
        public static string GetText2130851367()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130851367), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130851387.
        /// </summary>
        public static string Text2130851387
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851387), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130851334.
        /// </summary>
        public static string Text2130851334
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851334), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property whose key number 2130844635 is far from its neighbours' numbers; the
        /// number alone selects the entry.
        /// </summary>
        public static string Email
        {
            get
            {
                // Read through the shared manager with the static culture.
                return GetResourceManager().GetString(ResourceStrings.rd(2130844635), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130851358.
        /// </summary>
        public static string Text2130851358
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851358), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130851574.
        /// </summary>
        public static string GetText2130851574()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130851574), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130851533). It is a different entry from Email, whose
        /// key is rd(2130844635).
        /// </summary>
        public static string EmailId
        {
            get
            {
                // Returns null if no resource set has this key, so callers that display it should
                // handle a missing value.
                return GetResourceManager().GetString(ResourceStrings.rd(2130851533), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130851547.
        /// </summary>
        public static string Text2130851547
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851547), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130851500.
        /// </summary>
        public static string Text2130851500
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851500), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130851456.
        /// </summary>
        public static string GetText2130851456()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130851456), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130851483.
        /// </summary>
        public static string Text2130851483
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851483), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130851700.
        /// </summary>
        public static string Text2130851700
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851700), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130851662.
        /// </summary>
        public static string Text2130851662
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851662), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130851617.
        /// </summary>
        public static string Text2130851617
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851617), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130851631.
        /// </summary>
        public static string Text2130851631
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851631), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130851585.
        /// </summary>
        public static string Text2130851585
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851585), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130851596.
        /// </summary>
        public static string GetText2130851596()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130851596), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130851811.
        /// </summary>
        public static string Text2130851811
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851811), resourceCulture);
            }
        }

        /// <summary>
        /// Key number 2130857740 sits outside the local range; order in the file has no effect.
        /// </summary>
        public static string Text2130857740
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130857740), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130851827.
        /// </summary>
        public static string GetText2130851827()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130851827), resourceCulture);
        }

        /// <summary>
        /// Method for 2130851793.
        /// </summary>
        public static string GetText2130851793()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130851793), resourceCulture);
        }

        /// <summary>
        /// Method for 2130851758.
        /// </summary>
        public static string GetText2130851758()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130851758), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130851718.
        /// </summary>
        public static string Text2130851718
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851718), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130851740.
        /// </summary>
        public static string GetText2130851740()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130851740), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130850935.
        /// </summary>
        public static string Text2130850935
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130850935), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130850891.
        /// </summary>
        public static string GetText2130850891()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850891), resourceCulture);
        }

        /// <summary>
        /// Method for 2130850848.
        /// </summary>
        public static string GetText2130850848()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850848), resourceCulture);
        }

        /// <summary>
        /// Method for 2130850872.
        /// </summary>
        public static string GetText2130850872()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850872), resourceCulture);
        }

        /// <summary>
        /// Method for 2130850827.
        /// </summary>
        public static string GetText2130850827()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850827), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130851051.
        /// </summary>
        public static string Text2130851051
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851051), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130851062.
        /// </summary>
        public static string GetText2130851062()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130851062), resourceCulture);
        }

        /// <summary>
        /// Method for 2130851011.
        /// </summary>
        public static string GetText2130851011()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130851011), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130851034.
        /// </summary>
        public static string Text2130851034
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851034), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130850994).
        /// </summary>
        public static string FirstName
        {
            get
            {
                // Resolved through the fallback chain from the active culture down to the neutral
                // resources.
                return GetResourceManager().GetString(ResourceStrings.rd(2130850994), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130850946.
        /// </summary>
        public static string Text2130850946
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130850946), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130850967.
        /// </summary>
        public static string GetText2130850967()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130850967), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130851188.
        /// </summary>
        public static string Text2130851188
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851188), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130851143.
        /// </summary>
        public static string Text2130851143
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851143), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130851156.
        /// </summary>
        public static string GetText2130851156()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130851156), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130851115.
        /// </summary>
        public static string Text2130851115
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851115), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130851074.
        /// </summary>
        public static string Text2130851074
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851074), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130851090). It does not combine FirstName and LastName;
        /// it reads one entry of its own.
        /// </summary>
        public static string FullName
        {
            get
            {
                // One GetString call, with no concatenation of other accessors' results.
                return GetResourceManager().GetString(ResourceStrings.rd(2130851090), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130851297.
        /// </summary>
        public static string Text2130851297
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851297), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130851322.
        /// </summary>
        public static string GetText2130851322()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130851322), resourceCulture);
        }

        /// <summary>
        /// Method for 2130851282.
        /// </summary>
        public static string GetText2130851282()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130851282), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130851251.
        /// </summary>
        public static string Text2130851251
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130851251), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130851202.
        /// </summary>
        public static string GetText2130851202()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130851202), resourceCulture);
        }

        /// <summary>
        /// Method for 2130848357.
        /// </summary>
        public static string GetText2130848357()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848357), resourceCulture);
        }

        /// <summary>
        /// Method for 2130848328.
        /// </summary>
        public static string GetText2130848328()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848328), resourceCulture);
        }

        /// <summary>
        /// Method for 2130844871; its number lies apart from those nearby.
        /// </summary>
        public static string GetText2130844871()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130844871), resourceCulture);
        }

        /// <summary>
        /// Method for 2130848299.
        /// </summary>
        public static string GetText2130848299()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848299), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130845675.
        /// </summary>
        public static string Text2130845675
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130845675), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130848267.
        /// </summary>
        public static string GetText2130848267()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848267), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130848488.
        /// </summary>
        public static string Text2130848488
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848488), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130848452.
        /// </summary>
        public static string Text2130848452
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848452), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130848416.
        /// </summary>
        public static string Text2130848416
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848416), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130848439.
        /// </summary>
        public static string GetText2130848439()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848439), resourceCulture);
        }

        /// <summary>
        /// Method for 2130848406.
        /// </summary>
        public static string GetText2130848406()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848406), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130848625.
        /// </summary>
        public static string Text2130848625
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848625), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130848587.
        /// </summary>
        public static string Text2130848587
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848587), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130848547.
        /// </summary>
        public static string GetText2130848547()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848547), resourceCulture);
        }

        /// <summary>
        /// Method for 2130848575.
        /// </summary>
        public static string GetText2130848575()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848575), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130848539); it returns text only and computes no total.
        /// </summary>
        public static string GrandTotal
        {
            get
            {
                // Looked up under the shared culture, falling back to neutral resources when the
                // culture lacks the key.
                return GetResourceManager().GetString(ResourceStrings.rd(2130848539), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130848748.
        /// </summary>
        public static string GetText2130848748()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848748), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130848708.
        /// </summary>
        public static string Text2130848708
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848708), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130848730.
        /// </summary>
        public static string GetText2130848730()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848730), resourceCulture);
        }

        /// <summary>
        /// Method for 2130848682.
        /// </summary>
        public static string GetText2130848682()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848682), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130848699.
        /// </summary>
        public static string Text2130848699
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848699), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130848654.
        /// </summary>
        public static string Text2130848654
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848654), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847852.
        /// </summary>
        public static string Text2130847852
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847852), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847865.
        /// </summary>
        public static string Text2130847865
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847865), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847819.
        /// </summary>
        public static string Text2130847819
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847819), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847830.
        /// </summary>
        public static string Text2130847830
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847830), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130847777); the result is a string, not a measurement.
        /// </summary>
        public static string HorizontalGap
        {
            get
            {
                // Any numeric content in this text would have to be parsed by the caller; the
                // getter returns it unchanged.
                return GetResourceManager().GetString(ResourceStrings.rd(2130847777), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847797.
        /// </summary>
        public static string Text2130847797
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847797), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130847753.
        /// </summary>
        public static string GetText2130847753()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130847753), resourceCulture);
        }

        /// <summary>
        /// Key number 2130857827 sits outside the nearby range; only the number selects the entry.
        /// </summary>
        public static string Text2130857827
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130857827), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130847973.
        /// </summary>
        public static string GetText2130847973()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130847973), resourceCulture);
        }

        /// <summary>
        /// Method for 2130847938.
        /// </summary>
        public static string GetText2130847938()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130847938), resourceCulture);
        }

        /// <summary>
        /// Method for 2130847966.
        /// </summary>
        public static string GetText2130847966()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130847966), resourceCulture);
        }

        /// <summary>
        /// Method for 2130847925.
        /// </summary>
        public static string GetText2130847925()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130847925), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130847887.
        /// </summary>
        public static string Text2130847887
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847887), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130848100.
        /// </summary>
        public static string Text2130848100
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848100), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130848119.
        /// </summary>
        public static string Text2130848119
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848119), resourceCulture);
            }
        }

        /// <summary>
        /// Key number 2130842379 lies apart from its neighbours' numbers.
        /// </summary>
        public static string Text2130842379
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130842379), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130848074.
        /// </summary>
        public static string Text2130848074
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848074), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130848092.
        /// </summary>
        public static string Text2130848092
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848092), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130848057.
        /// </summary>
        public static string GetText2130848057()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848057), resourceCulture);
        }

        /// <summary>
        /// Method for 2130848025.
        /// </summary>
        public static string GetText2130848025()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848025), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130848246.
        /// </summary>
        public static string Text2130848246
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848246), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130848201.
        /// </summary>
        public static string GetText2130848201()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848201), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130848165.
        /// </summary>
        public static string Text2130848165
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848165), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130848185.
        /// </summary>
        public static string GetText2130848185()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848185), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130848144.
        /// </summary>
        public static string Text2130848144
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848144), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849381.
        /// </summary>
        public static string Text2130849381
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849381), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849351.
        /// </summary>
        public static string Text2130849351
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849351), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130849362.
        /// </summary>
        public static string GetText2130849362()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130849362), resourceCulture);
        }

        /// <summary>
        /// Method for 2130849324.
        /// </summary>
        public static string GetText2130849324()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130849324), resourceCulture);
        }

        /// <summary>
        /// Method for 2130849287.
        /// </summary>
        public static string GetText2130849287()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130849287), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130849309.
        /// </summary>
        public static string Text2130849309
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849309), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130849513).
        /// </summary>
        public static string ItemType
        {
            get
            {
                // Returns whatever string the active culture's resources hold for this key, with
                // no mapping to any type or enum.
                return GetResourceManager().GetString(ResourceStrings.rd(2130849513), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130849528.
        /// </summary>
        public static string GetText2130849528()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130849528), resourceCulture);
        }

        /// <summary>
        /// Method for 2130849476.
        /// </summary>
        public static string GetText2130849476()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130849476), resourceCulture);
        }

        /// <summary>
        /// Method for 2130849491.
        /// </summary>
        public static string GetText2130849491()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130849491), resourceCulture);
        }

        /// <summary>
        /// Method for 2130849442.
        /// </summary>
        public static string GetText2130849442()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130849442), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130849457.
        /// </summary>
        public static string Text2130849457
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849457), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130849409.
        /// </summary>
        public static string GetText2130849409()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130849409), resourceCulture);
        }

        /// <summary>
        /// Method for 2130849430.
        /// </summary>
        public static string GetText2130849430()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130849430), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130849643).
        /// </summary>
        public static string LastName
        {
            get
            {
                // Looked up with the static culture, so every caller gets the same language at a
                // given moment.
                return GetResourceManager().GetString(ResourceStrings.rd(2130849643), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849658.
        /// </summary>
        public static string Text2130849658
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849658), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849614.
        /// </summary>
        public static string Text2130849614
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849614), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130849570); it pairs in name only with TopMargin,
        /// RightMargin and BottomMargin, each of which reads its own key.
        /// </summary>
        public static string LeftMargin
        {
            get
            {
                // Returns text, not a length; no unit conversion happens here.
                return GetResourceManager().GetString(ResourceStrings.rd(2130849570), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130849587.
        /// </summary>
        public static string GetText2130849587()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130849587), resourceCulture);
        }

        /// <summary>
        /// Method for 2130849549.
        /// </summary>
        public static string GetText2130849549()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130849549), resourceCulture);
        }

        /// <summary>
        /// Method for 2130849765.
        /// </summary>
        public static string GetText2130849765()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130849765), resourceCulture);
        }

        /// <summary>
        /// Method for 2130849729.
        /// </summary>
        public static string GetText2130849729()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130849729), resourceCulture);
        }

        /// <summary>
        /// Method for 2130849751.
        /// </summary>
        public static string GetText2130849751()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130849751), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130849717.
        /// </summary>
        public static string Text2130849717
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849717), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849669.
        /// </summary>
        public static string Text2130849669
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849669), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849689.
        /// </summary>
        public static string Text2130849689
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849689), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130848880.
        /// </summary>
        public static string GetText2130848880()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848880), resourceCulture);
        }

        /// <summary>
        /// Method for 2130848834.
        /// </summary>
        public static string GetText2130848834()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848834), resourceCulture);
        }

        /// <summary>
        /// Method for 2130848808.
        /// </summary>
        public static string GetText2130848808()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848808), resourceCulture);
        }

        /// <summary>
        /// Method for 2130848830.
        /// </summary>
        public static string GetText2130848830()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848830), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130848791.
        /// </summary>
        public static string Text2130848791
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848791), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849004.
        /// </summary>
        public static string Text2130849004
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849004), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849014.
        /// </summary>
        public static string Text2130849014
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849014), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130848973.
        /// </summary>
        public static string Text2130848973
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848973), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130848988.
        /// </summary>
        public static string Text2130848988
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848988), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130848937.
        /// </summary>
        public static string Text2130848937
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848937), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130848953.
        /// </summary>
        public static string GetText2130848953()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848953), resourceCulture);
        }

        /// <summary>
        /// Method for 2130848911.
        /// </summary>
        public static string GetText2130848911()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130848911), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130848927.
        /// </summary>
        public static string Text2130848927
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130848927), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849142.
        /// </summary>
        public static string Text2130849142
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849142), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130849104.
        /// </summary>
        public static string GetText2130849104()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130849104), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130849061.
        /// </summary>
        public static string Text2130849061
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849061), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849084.
        /// </summary>
        public static string Text2130849084
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849084), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849039.
        /// </summary>
        public static string Text2130849039
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849039), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849052.
        /// </summary>
        public static string Text2130849052
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849052), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849259.
        /// </summary>
        public static string Text2130849259
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849259), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849275.
        /// </summary>
        public static string Text2130849275
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849275), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130849234.
        /// </summary>
        public static string GetText2130849234()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130849234), resourceCulture);
        }

        /// <summary>
        /// Method for 2130849198.
        /// </summary>
        public static string GetText2130849198()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130849198), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130849158). Inside this class the simple name Name in an
        /// expression refers to this static property.
        /// </summary>
        public static string Name
        {
            get
            {
                // Uses the shared manager and culture; a null return means the key was in no
                // resource set.
                return GetResourceManager().GetString(ResourceStrings.rd(2130849158), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130849169.
        /// </summary>
        public static string Text2130849169
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130849169), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130846305.
        /// </summary>
        public static string GetText2130846305()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130846305), resourceCulture);
        }

        /// <summary>
        /// Method for 2130846325.
        /// </summary>
        public static string GetText2130846325()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130846325), resourceCulture);
        }

        /// <summary>
        /// Method for 2130846335.
        /// </summary>
        public static string GetText2130846335()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130846335), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130846302.
        /// </summary>
        public static string Text2130846302
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846302), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130846208.
        /// </summary>
        public static string GetText2130846208()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130846208), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130846235.
        /// </summary>
        public static string Text2130846235
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846235), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130846457.
        /// </summary>
        public static string Text2130846457
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846457), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130846416.
        /// </summary>
        public static string GetText2130846416()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130846416), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130846376.
        /// </summary>
        public static string Text2130846376
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846376), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130846339.
        /// </summary>
        public static string GetText2130846339()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130846339), resourceCulture);
        }

        /// <summary>
        /// Method for 2130846562.
        /// </summary>
        public static string GetText2130846562()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130846562), resourceCulture);
        }

        /// <summary>
        /// Method for 2130846532.
        /// </summary>
        public static string GetText2130846532()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130846532), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130846556.
        /// </summary>
        public static string Text2130846556
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846556), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130846513.
        /// </summary>
        public static string Text2130846513
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846513), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130846524.
        /// </summary>
        public static string Text2130846524
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846524), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130846490.
        /// </summary>
        public static string Text2130846490
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846490), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130846699.
        /// </summary>
        public static string GetText2130846699()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130846699), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130846662.
        /// </summary>
        public static string Text2130846662
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846662), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130846679.
        /// </summary>
        public static string Text2130846679
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846679), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130846635.
        /// </summary>
        public static string GetText2130846635()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130846635), resourceCulture);
        }

        /// <summary>
        /// Method for 2130846593.
        /// </summary>
        public static string GetText2130846593()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130846593), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130846611.
        /// </summary>
        public static string Text2130846611
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846611), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130845800.
        /// </summary>
        public static string Text2130845800
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130845800), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130845820.
        /// </summary>
        public static string Text2130845820
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130845820), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130845779.
        /// </summary>
        public static string GetText2130845779()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130845779), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130845790.
        /// </summary>
        public static string Text2130845790
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130845790), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130845752.
        /// </summary>
        public static string Text2130845752
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130845752), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130845703.
        /// </summary>
        public static string Text2130845703
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130845703), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130845725.
        /// </summary>
        public static string GetText2130845725()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130845725), resourceCulture);
        }

        /// <summary>
        /// Method for 2130845933.
        /// </summary>
        public static string GetText2130845933()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130845933), resourceCulture);
        }

        /// <summary>
        /// Method for 2130845950.
        /// </summary>
        public static string GetText2130845950()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130845950), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130845907.
        /// </summary>
        public static string Text2130845907
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130845907), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130845859.
        /// </summary>
        public static string GetText2130845859()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130845859), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130845880.
        /// </summary>
        public static string Text2130845880
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130845880), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130845834.
        /// </summary>
        public static string Text2130845834
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130845834), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130845855.
        /// </summary>
        public static string GetText2130845855()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130845855), resourceCulture);
        }

        /// <summary>
        /// Method for 2130846073.
        /// </summary>
        public static string GetText2130846073()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130846073), resourceCulture);
        }

        /// <summary>
        /// Method for 2130846036.
        /// </summary>
        public static string GetText2130846036()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130846036), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130845997.
        /// </summary>
        public static string Text2130845997
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130845997), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130845953.
        /// </summary>
        public static string Text2130845953
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130845953), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130845978.
        /// </summary>
        public static string Text2130845978
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130845978), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130846198.
        /// </summary>
        public static string Text2130846198
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846198), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130846156.
        /// </summary>
        public static string Text2130846156
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846156), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130846117); its text is looked up, not formatted from a
        /// date.
        /// </summary>
        public static string PaymentDate
        {
            get
            {
                // Follows the active culture at read time; cached copies held by callers do not
                // update on their own.
                return GetResourceManager().GetString(ResourceStrings.rd(2130846117), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130846135.
        /// </summary>
        public static string Text2130846135
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846135), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130846092.
        /// </summary>
        public static string GetText2130846092()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130846092), resourceCulture);
        }

        /// <summary>
        /// Method for 2130847331.
        /// </summary>
        public static string GetText2130847331()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130847331), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130847356). It returns one string exactly as stored and
        /// does no splitting into items.
        /// </summary>
        public static string PaymentMethodList
        {
            get
            {
                // Any separators inside the stored text are left for callers to handle.
                return GetResourceManager().GetString(ResourceStrings.rd(2130847356), resourceCulture);
            }
        }

        /// <summary>
        /// Key number 2130840027 is far from its neighbours' numbers; only the number matters.
        /// </summary>
        public static string Text2130840027
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130840027), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847316.
        /// </summary>
        public static string Text2130847316
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847316), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847266.
        /// </summary>
        public static string Text2130847266
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847266), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130847283.
        /// </summary>
        public static string GetText2130847283()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130847283), resourceCulture);
        }

        /// <summary>
        /// Method for 2130847245.
        /// </summary>
        public static string GetText2130847245()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130847245), resourceCulture);
        }

        /// <summary>
        /// Method for 2130847263.
        /// </summary>
        public static string GetText2130847263()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130847263), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130847478.
        /// </summary>
        public static string Text2130847478
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847478), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847432.
        /// </summary>
        public static string Text2130847432
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847432), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847449.
        /// </summary>
        public static string Text2130847449
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847449), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847399.
        /// </summary>
        public static string Text2130847399
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847399), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847414.
        /// </summary>
        public static string Text2130847414
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847414), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847362.
        /// </summary>
        public static string Text2130847362
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847362), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130847381.
        /// </summary>
        public static string GetText2130847381()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130847381), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130847603.
        /// </summary>
        public static string Text2130847603
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847603), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130847570.
        /// </summary>
        public static string GetText2130847570()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130847570), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130847526.
        /// </summary>
        public static string Text2130847526
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847526), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847490.
        /// </summary>
        public static string Text2130847490
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847490), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847509.
        /// </summary>
        public static string Text2130847509
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847509), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847727.
        /// </summary>
        public static string Text2130847727
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847727), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847683.
        /// </summary>
        public static string Text2130847683
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847683), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130847709).
        /// </summary>
        public static string Priority
        {
            get
            {
                // Returns localized text, with no ordering or ranking value attached.
                return GetResourceManager().GetString(ResourceStrings.rd(2130847709), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847660.
        /// </summary>
        public static string Text2130847660
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847660), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130847616.
        /// </summary>
        public static string GetText2130847616()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130847616), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130847647.
        /// </summary>
        public static string Text2130847647
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847647), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130846840.
        /// </summary>
        public static string GetText2130846840()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130846840), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130846798.
        /// </summary>
        public static string Text2130846798
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846798), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130846756.
        /// </summary>
        public static string Text2130846756
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846756), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130846774.
        /// </summary>
        public static string Text2130846774
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846774), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130846733.
        /// </summary>
        public static string Text2130846733
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846733), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130846951.
        /// </summary>
        public static string Text2130846951
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846951), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130846974.
        /// </summary>
        public static string GetText2130846974()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130846974), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130846934).
        /// </summary>
        public static string Quantity
        {
            get
            {
                // Looked up through the shared manager; a missing key gives null rather than an
                // exception.
                return GetResourceManager().GetString(ResourceStrings.rd(2130846934), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130846885). It is separate from TaxRate and
        /// DiscountRate, which read other keys.
        /// </summary>
        public static string Rate
        {
            get
            {
                // The text comes from the active culture's resources, or from the neutral set when
                // that culture lacks it.
                return GetResourceManager().GetString(ResourceStrings.rd(2130846885), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130846896.
        /// </summary>
        public static string Text2130846896
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846896), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130846859.
        /// </summary>
        public static string Text2130846859
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846859), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130846875).
        /// </summary>
        public static string ReceiptNo
        {
            get
            {
                // Read anew each time, so a SetCulture call made between two reads changes what
                // the second returns.
                return GetResourceManager().GetString(ResourceStrings.rd(2130846875), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847083.
        /// </summary>
        public static string Text2130847083
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847083), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847040.
        /// </summary>
        public static string Text2130847040
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847040), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847068.
        /// </summary>
        public static string Text2130847068
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847068), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847024.
        /// </summary>
        public static string Text2130847024
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847024), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130846987.
        /// </summary>
        public static string Text2130846987
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130846987), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847006.
        /// </summary>
        public static string Text2130847006
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847006), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130847224.
        /// </summary>
        public static string GetText2130847224()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130847224), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130847182).
        /// </summary>
        public static string ReferenceNo
        {
            get
            {
                // Uses the static culture field, which SetCulture may have changed since the last
                // read.
                return GetResourceManager().GetString(ResourceStrings.rd(2130847182), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847136.
        /// </summary>
        public static string Text2130847136
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847136), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847159.
        /// </summary>
        public static string Text2130847159
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847159), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130847113.
        /// </summary>
        public static string Text2130847113
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130847113), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130893410.
        /// </summary>
        public static string GetText2130893410()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893410), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130893424.
        /// </summary>
        public static string Text2130893424
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893424), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130893381.
        /// </summary>
        public static string Text2130893381
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893381), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130893399.
        /// </summary>
        public static string Text2130893399
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893399), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130893355.
        /// </summary>
        public static string Text2130893355
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893355), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130893316.
        /// </summary>
        public static string Text2130893316
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893316), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130893330.
        /// </summary>
        public static string Text2130893330
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893330), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130893537.
        /// </summary>
        public static string Text2130893537
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893537), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130893551.
        /// </summary>
        public static string Text2130893551
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893551), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130893507); unrelated to LeftMargin's key apart from the
        /// naming.
        /// </summary>
        public static string RightMargin
        {
            get
            {
                // Returns text only; any margin value has to be parsed elsewhere.
                return GetResourceManager().GetString(ResourceStrings.rd(2130893507), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130893525.
        /// </summary>
        public static string Text2130893525
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893525), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130893472.
        /// </summary>
        public static string GetText2130893472()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893472), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130893488.
        /// </summary>
        public static string Text2130893488
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893488), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130893444.
        /// </summary>
        public static string Text2130893444
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893444), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130893455.
        /// </summary>
        public static string GetText2130893455()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893455), resourceCulture);
        }

        /// <summary>
        /// Method for 2130893678.
        /// </summary>
        public static string GetText2130893678()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893678), resourceCulture);
        }

        /// <summary>
        /// Method for 2130893646.
        /// </summary>
        public static string GetText2130893646()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893646), resourceCulture);
        }

        /// <summary>
        /// Method for 2130893607.
        /// </summary>
        public static string GetText2130893607()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893607), resourceCulture);
        }

        /// <summary>
        /// Method for 2130893574.
        /// </summary>
        public static string GetText2130893574()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893574), resourceCulture);
        }

        /// <summary>
        /// Method for 2130893598.
        /// </summary>
        public static string GetText2130893598()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893598), resourceCulture);
        }

        /// <summary>
        /// Method for 2130893817.
        /// </summary>
        public static string GetText2130893817()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893817), resourceCulture);
        }

        /// <summary>
        /// Method for 2130893784.
        /// </summary>
        public static string GetText2130893784()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893784), resourceCulture);
        }

        /// <summary>
        /// Method for 2130893750.
        /// </summary>
        public static string GetText2130893750()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893750), resourceCulture);
        }

        /// <summary>
        /// Method for 2130893704.
        /// </summary>
        public static string GetText2130893704()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893704), resourceCulture);
        }

        /// <summary>
        /// Method for 2130892900.
        /// </summary>
        public static string GetText2130892900()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130892900), resourceCulture);
        }

        /// <summary>
        /// Method for 2130892924.
        /// </summary>
        public static string GetText2130892924()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130892924), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130892887.
        /// </summary>
        public static string Text2130892887
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130892887), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130892845.
        /// </summary>
        public static string GetText2130892845()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130892845), resourceCulture);
        }

        /// <summary>
        /// Method for 2130892861.
        /// </summary>
        public static string GetText2130892861()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130892861), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130892813.
        /// </summary>
        public static string Text2130892813
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130892813), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130893027.
        /// </summary>
        public static string Text2130893027
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893027), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130893048.
        /// </summary>
        public static string GetText2130893048()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893048), resourceCulture);
        }

        /// <summary>
        /// Method for 2130893013.
        /// </summary>
        public static string GetText2130893013()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893013), resourceCulture);
        }

        /// <summary>
        /// Method for 2130892980.
        /// </summary>
        public static string GetText2130892980()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130892980), resourceCulture);
        }

        /// <summary>
        /// Method for 2130892951.
        /// </summary>
        public static string GetText2130892951()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130892951), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130893167.
        /// </summary>
        public static string Text2130893167
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893167), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130893182.
        /// </summary>
        public static string GetText2130893182()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893182), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130893136.
        /// </summary>
        public static string Text2130893136
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893136), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130893095.
        /// </summary>
        public static string GetText2130893095()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893095), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130893116.
        /// </summary>
        public static string Text2130893116
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893116), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130893075.
        /// </summary>
        public static string GetText2130893075()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893075), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130893286.
        /// </summary>
        public static string Text2130893286
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893286), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130893307.
        /// </summary>
        public static string Text2130893307
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893307), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130893262.
        /// </summary>
        public static string Text2130893262
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893262), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130893277.
        /// </summary>
        public static string Text2130893277
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893277), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130893228.
        /// </summary>
        public static string Text2130893228
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893228), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130893245).
        /// </summary>
        public static string Source
        {
            get
            {
                // Resolved against resourceCulture, or CurrentUICulture when that field is null.
                return GetResourceManager().GetString(ResourceStrings.rd(2130893245), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130893194.
        /// </summary>
        public static string Text2130893194
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893194), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130893212.
        /// </summary>
        public static string Text2130893212
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893212), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130894442.
        /// </summary>
        public static string Text2130894442
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894442), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130894452.
        /// </summary>
        public static string Text2130894452
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894452), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130894414.
        /// </summary>
        public static string Text2130894414
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894414), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130894430.
        /// </summary>
        public static string Text2130894430
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894430), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130894387).
        /// </summary>
        public static string Status
        {
            get
            {
                // Returns a string, not a state value; callers comparing it should expect the text
                // to differ by culture.
                return GetResourceManager().GetString(ResourceStrings.rd(2130894387), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130894336.
        /// </summary>
        public static string Text2130894336
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894336), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130894354.
        /// </summary>
        public static string GetText2130894354()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130894354), resourceCulture);
        }

        /// <summary>
        /// Method for 2130894560.
        /// </summary>
        public static string GetText2130894560()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130894560), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130894574.
        /// </summary>
        public static string Text2130894574
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894574), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130894531.
        /// </summary>
        public static string Text2130894531
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894531), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130894555.
        /// </summary>
        public static string Text2130894555
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894555), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130894512.
        /// </summary>
        public static string Text2130894512
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894512), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130894469.
        /// </summary>
        public static string Text2130894469
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894469), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130894490.
        /// </summary>
        public static string GetText2130894490()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130894490), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130894698.
        /// </summary>
        public static string Text2130894698
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894698), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130894710.
        /// </summary>
        public static string Text2130894710
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894710), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130894665.
        /// </summary>
        public static string GetText2130894665()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130894665), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130894625).
        /// </summary>
        public static string Tax
        {
            get
            {
                // Plain text lookup; no amount is calculated.
                return GetResourceManager().GetString(ResourceStrings.rd(2130894625), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130894635); a separate entry from Tax's rd(2130894625).
        /// </summary>
        public static string TaxAgency
        {
            get
            {
                // Follows the same fallback from the specific culture to the neutral resources.
                return GetResourceManager().GetString(ResourceStrings.rd(2130894635), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130894651.
        /// </summary>
        public static string GetText2130894651()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130894651), resourceCulture);
        }

        /// <summary>
        /// Method for 2130894603.
        /// </summary>
        public static string GetText2130894603()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130894603), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130894623.
        /// </summary>
        public static string Text2130894623
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894623), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130894829.
        /// </summary>
        public static string Text2130894829
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894829), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130894784.
        /// </summary>
        public static string Text2130894784
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894784), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130894802.
        /// </summary>
        public static string GetText2130894802()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130894802), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130894756.
        /// </summary>
        public static string Text2130894756
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894756), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130894777.
        /// </summary>
        public static string GetText2130894777()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130894777), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130894735).
        /// </summary>
        public static string TaxRate
        {
            get
            {
                // Returns text for the active culture; any percentage inside it is not parsed
                // here.
                return GetResourceManager().GetString(ResourceStrings.rd(2130894735), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130894749.
        /// </summary>
        public static string GetText2130894749()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130894749), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130893932.
        /// </summary>
        public static string Text2130893932
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893932), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130893891.
        /// </summary>
        public static string GetText2130893891()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893891), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130893907.
        /// </summary>
        public static string Text2130893907
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893907), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130893870.
        /// </summary>
        public static string Text2130893870
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893870), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130893883.
        /// </summary>
        public static string Text2130893883
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893883), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130893834).
        /// </summary>
        public static string Title
        {
            get
            {
                // Looked up fresh at each read; the language seen is whatever the shared culture
                // is at that moment.
                return GetResourceManager().GetString(ResourceStrings.rd(2130893834), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130893846.
        /// </summary>
        public static string GetText2130893846()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893846), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130894055.
        /// </summary>
        public static string Text2130894055
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894055), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130894072.
        /// </summary>
        public static string Text2130894072
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894072), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130894017.
        /// </summary>
        public static string GetText2130894017()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130894017), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130894033.
        /// </summary>
        public static string Text2130894033
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894033), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130893990.
        /// </summary>
        public static string Text2130893990
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893990), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130894004).
        /// </summary>
        public static string TopMargin
        {
            get
            {
                // Returns text only, like the other margin-named properties, each with its own
                // key.
                return GetResourceManager().GetString(ResourceStrings.rd(2130894004), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130893956.
        /// </summary>
        public static string GetText2130893956()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130893956), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130893968.
        /// </summary>
        public static string Text2130893968
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130893968), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130894185.
        /// </summary>
        public static string GetText2130894185()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130894185), resourceCulture);
        }

        /// <summary>
        /// Method for 2130894145.
        /// </summary>
        public static string GetText2130894145()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130894145), resourceCulture);
        }

        /// <summary>
        /// Method for 2130894168.
        /// </summary>
        public static string GetText2130894168()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130894168), resourceCulture);
        }

        /// <summary>
        /// Method for 2130894123.
        /// </summary>
        public static string GetText2130894123()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130894123), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130894143.
        /// </summary>
        public static string Text2130894143
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894143), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130894098). It returns text, not a flag.
        /// </summary>
        public static string TrackInventory
        {
            get
            {
                // No boolean is parsed from the result; the caller receives the stored string or
                // null.
                return GetResourceManager().GetString(ResourceStrings.rd(2130894098), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130894311.
        /// </summary>
        public static string GetText2130894311()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130894311), resourceCulture);
        }

        /// <summary>
        /// Method for 2130894280.
        /// </summary>
        public static string GetText2130894280()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130894280), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130894247).
        /// </summary>
        public static string TransactionDate
        {
            get
            {
                // A different entry from Date and PaymentDate, each of which reads its own key.
                return GetResourceManager().GetString(ResourceStrings.rd(2130894247), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130894269.
        /// </summary>
        public static string Text2130894269
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894269), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130894232.
        /// </summary>
        public static string Text2130894232
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130894232), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130891371.
        /// </summary>
        public static string Text2130891371
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130891371), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130891333.
        /// </summary>
        public static string GetText2130891333()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130891333), resourceCulture);
        }

        /// <summary>
        /// Method for 2130891356.
        /// </summary>
        public static string GetText2130891356()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130891356), resourceCulture);
        }

        /// <summary>
        /// Method for 2130891312.
        /// </summary>
        public static string GetText2130891312()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130891312), resourceCulture);
        }

        /// <summary>
        /// Method for 2130891267.
        /// </summary>
        public static string GetText2130891267()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130891267), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130891292.
        /// </summary>
        public static string Text2130891292
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130891292), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130891510.
        /// </summary>
        public static string Text2130891510
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130891510), resourceCulture);
            }
        }

        /// <summary>
        /// Word-named property reading rd(2130891467). In expressions inside this class, the simple
        /// name Type now refers to this string property, so static calls on System.Type written
        /// here need the qualified name.
        /// </summary>
        public static string Type
        {
            get
            {
                // Returns localized text, never a System.Type object.
                return GetResourceManager().GetString(ResourceStrings.rd(2130891467), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130891478.
        /// </summary>
        public static string GetText2130891478()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130891478), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130891435.
        /// </summary>
        public static string Text2130891435
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130891435), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130891451.
        /// </summary>
        public static string Text2130891451
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130891451), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130891399.
        /// </summary>
        public static string GetText2130891399()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130891399), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130891422.
        /// </summary>
        public static string Text2130891422
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130891422), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130891642.
        /// </summary>
        public static string GetText2130891642()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130891642), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130891603.
        /// </summary>
        public static string Text2130891603
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130891603), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130891555.
        /// </summary>
        public static string GetText2130891555()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130891555), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130891579).
        /// </summary>
        public static string UnitOfMeasure
        {
            get
            {
                // Shares the manager and culture with all other accessors; only the key differs.
                return GetResourceManager().GetString(ResourceStrings.rd(2130891579), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130891535.
        /// </summary>
        public static string Text2130891535
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130891535), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130891755.
        /// </summary>
        public static string Text2130891755
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130891755), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130891771.
        /// </summary>
        public static string Text2130891771
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130891771), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130891723.
        /// </summary>
        public static string GetText2130891723()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130891723), resourceCulture);
        }

        /// <summary>
        /// Method for 2130891734.
        /// </summary>
        public static string GetText2130891734()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130891734), resourceCulture);
        }

        /// <summary>
        /// Method for 2130891703.
        /// </summary>
        public static string GetText2130891703()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130891703), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130891660).
        /// </summary>
        public static string UserName
        {
            get
            {
                // Returns null when the key is missing from every resource set tried.
                return GetResourceManager().GetString(ResourceStrings.rd(2130891660), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130891675.
        /// </summary>
        public static string GetText2130891675()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130891675), resourceCulture);
        }

        /// <summary>
        /// Method for 2130890871.
        /// </summary>
        public static string GetText2130890871()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130890871), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130890835.
        /// </summary>
        public static string Text2130890835
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130890835), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130890792.
        /// </summary>
        public static string Text2130890792
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130890792), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130890808.
        /// </summary>
        public static string Text2130890808
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130890808), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130890766.
        /// </summary>
        public static string GetText2130890766()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130890766), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130890982). It is independent of HorizontalGap, whose
        /// key is rd(2130847777).
        /// </summary>
        public static string VerticalGap
        {
            get
            {
                // Text only; any spacing value in it is left for callers to parse.
                return GetResourceManager().GetString(ResourceStrings.rd(2130890982), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130891000.
        /// </summary>
        public static string GetText2130891000()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130891000), resourceCulture);
        }

        /// <summary>
        /// Getter for 2130890947.
        /// </summary>
        public static string Text2130890947
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130890947), resourceCulture);
            }
        }

        /// <summary>
        /// Method for 2130890962.
        /// </summary>
        public static string GetText2130890962()
        {
            return GetResourceManager().GetString(ResourceStrings.rd(2130890962), resourceCulture);
        }

        /// <summary>
        /// Word-named property reading rd(2130890923).
        /// </summary>
        public static string WebCalendar
        {
            get
            {
                // Uses the shared culture field, so its text changes language together with every
                // other accessor.
                return GetResourceManager().GetString(ResourceStrings.rd(2130890923), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130890941.
        /// </summary>
        public static string Text2130890941
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130890941), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130890896.
        /// </summary>
        public static string Text2130890896
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130890896), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130891106.
        /// </summary>
        public static string Text2130891106
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130891106), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130891125.
        /// </summary>
        public static string Text2130891125
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130891125), resourceCulture);
            }
        }

        /// <summary>
        /// Getter for 2130891073.
        /// </summary>
        public static string Text2130891073
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130891073), resourceCulture);
            }
        }

        /// <summary>
        /// Last accessor in the class, for 2130891090. Like the others, it reads through
        /// GetResourceManager with resourceCulture on every access.
        /// </summary>
        public static string Text2130891090
        {
            get
            {
                return GetResourceManager().GetString(ResourceStrings.rd(2130891090), resourceCulture);
            }
        }
    }
}
