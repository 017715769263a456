// The game writes the protocol namespaces both as pb.guild.X and as guild.X; these join the short form.
global using activity = pb.activity;
global using arena = pb.arena;
global using card = pb.card;
global using guild = pb.guild;
global using login = pb.login;
global using quest = pb.quest;
global using rune = pb.rune;
global using shop = pb.shop;
global using summon = pb.summon;
global using tower = pb.tower;
global using user = pb.user;
global using worldboss = pb.worldboss;
